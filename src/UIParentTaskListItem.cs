/*
 * One task card in the list. setData stores the card, and Start, which runs after setData when the
 * list creates the item, shows the done mark, the bold title and the texture. Cards that are in
 * taskCardList load from the taskcard folder, and a click makes them the current task card and
 * opens the task card scene. Other cards load from the gray folder and ignore clicks.
 */
using UnityEngine;

public class UIParentTaskListItem : MonoBehaviour {

    public GameObject goFinish;
    public UITexture textureCard;
    public UILabel lblTitle;

    private ParentTaskCard data;
	// Use this for initialization
	void Start () {
        refreshUI();

        UIEventListener.Get(this.gameObject).onClick = onClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void refreshUI()
    {
        // data must already be set by setData, since every line here reads it.
        goFinish.SetActive(data.isCompleteToday);
        lblTitle.text = UIUtil.LabelTextBold(data.taskData.title);
        if (ParentTaskCardManager.getInstance().taskCardList.ContainsKey(data.ID))
        {
            print("taskcard1/" + data.taskData.title);
            textureCard.mainTexture = Resources.Load("taskcard/任务卡_" + data.taskData.title, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            textureCard.mainTexture = Resources.Load("taskcard1_gray/" + data.taskData.title, typeof(Texture2D)) as Texture2D;
        }
    }

    public void setData(ParentTaskCard _data)
    {
        data = _data;
    }

    public void onClick(GameObject go)
    {
        if (ParentTaskCardManager.getInstance().taskCardList.ContainsKey(data.ID))
        {
            ParentTaskCardManager.getInstance().currentTaskCard = data;
            print(ParentTaskCardManager.getInstance().currentTaskCard.taskData.title);
            UIParentTaskCard.showMode = 0;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
        }
    }

}
