using UnityEngine;

/// <summary>
/// Button group on a result-detail page that picks one of three child layouts from the current
/// game's state and offers next, redo and return actions. The child objects "gameStateStart",
/// "gameStateOver" and "gameTrainingLast" must exist under this transform. Redo for game type "4"
/// builds a fresh serial id and reopens its list scene; any other type restarts through
/// startGameByID.
/// </summary>
public class UIParentResultDetailBtnGroup : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        this.refreshUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    private void refreshUI()
    {
        Debug.Log(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.status);
        // A started game that is not the method's last one shows "gameStateStart". Every other
        // case shows "gameStateOver". "gameTrainingLast" is always hidden.
        if (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.status == GameState.Start)
        {
            if (ParentMethodManager.getInstance().CurrentMethod.isLastGame())
            {
                transform.FindChild("gameStateStart").gameObject.SetActive(false);
                transform.FindChild("gameStateOver").gameObject.SetActive(true);
                transform.FindChild("gameTrainingLast").gameObject.SetActive(false);
            }
            else
            {
                transform.FindChild("gameStateStart").gameObject.SetActive(true);
                transform.FindChild("gameStateOver").gameObject.SetActive(false);
                transform.FindChild("gameTrainingLast").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.FindChild("gameStateStart").gameObject.SetActive(false);
            transform.FindChild("gameStateOver").gameObject.SetActive(true);
            transform.FindChild("gameTrainingLast").gameObject.SetActive(false);
        }


    }

    public void NextDown()
    {
        ParentGameManager.getInstance().startNextGameInMethod();
    }

    public void RedoDown()
    {

        // For type "4", the scene stack is first popped back to the method detail scene, so the
        // list scene opens on top of it. The new serial id is built from the current game's id.
        if (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type == "4")
        {
            ParentScenesManager.getInstance().popStillScene(ParentScenesManager.Scene_MethodDetail, false);
            ParentGameManager.getInstance().gameSerialid = ParentGameManager.getInstance().generateSerialid(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxyList);
        }
        else
        {
            ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
        }
        
    }

    public void ReturnDown()
    {
        ParentScenesManager.getInstance().backToLastKeyScene();
    }
}
