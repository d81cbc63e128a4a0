using UnityEngine;

/// <summary>
/// Next, redo and return actions without any state-based layout. Unlike
/// UIParentResultDetailBtnGroup, redo for type "4" builds its serial id from the literal "4" rather
/// than from the current game's id.
/// </summary>
public class UIParentResultDetailBtnGroupNew : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void NextDown()
    {
        ParentGameManager.getInstance().startNextGameInMethod();
    }

    public void RedoDown()
    {

        if (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type == "4")
        {
            ParentScenesManager.getInstance().popStillScene(ParentScenesManager.Scene_MethodDetail, false);
            ParentGameManager.getInstance().gameSerialid = ParentGameManager.getInstance().generateSerialid("4");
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
