/*
 * A selectable emotion-word button. Its background sprite name is built from its group and its
 * state (grey, normal or selected). A click toggles its selection, updates the static
 * ItemSelectedCount shared by every item, and broadcasts "901" with "itemID_group". Each item
 * listening to "901", the sender included, then deselects itself when another item was clicked in
 * single mode, or when the shared count exceeds maxSelecteNum in multi mode.
 */
using UnityEngine;

public class UIParentXnalChoseItem : MonoBehaviour {

    //是否选中
    public bool isSelected = false;

	//-------组信息----
	public bool isSingleMode = true;//是否是单选模式

	/// <summary>
	/// Also picks the sprite row in the background sprite name and the dictionary key the screen
	/// groups items by.
	/// </summary>
	public int group = 1;

    //故事ID
    public int itemID;

    //灰色状态下不允许选择
    private bool isEnable = true;

    /// <summary>
    /// Shared by all word items; the screen sets it back to 0 at every new round, since being
    /// static it outlives any single scene.
    /// </summary>
    public static int ItemSelectedCount = 0;

	//可选最大数（只有当isSingleMode为false的时候生效）
	public int maxSelecteNum = 2;

    //背景sprite
	public UISprite sptBg;

	// Use this for initialization
	void Start () {
        refreshUI();
		ParentEventManager.Instance.AddEvent("901", otherItemClicked);
	}

	private void OnDestroy() {
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("901", otherItemClicked);
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    ///props:刷新UI
    /// </summary>
    public void refreshUI()
    {
        // The UIButton's normalSprite is updated together with the sprite, so hover and press
        // states fall back to the current state's image.
        if (isEnable)
        {
            if (isSelected)
            {
				sptBg.spriteName = "情绪按钮-第"+group+"排-选中态";
				sptBg.GetComponent<UIButton>().normalSprite = sptBg.spriteName;
            }
            else
            {
				sptBg.spriteName = "情绪按钮-第"+group+"排-常态";
				sptBg.GetComponent<UIButton>().normalSprite = sptBg.spriteName;
            }
        }
        else
        {
			sptBg.spriteName = "情绪按钮-第"+group+"排-灰态";
			sptBg.GetComponent<UIButton>().normalSprite = sptBg.spriteName;
        }
    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    public void onButtonDown()
    {
        if (isEnable)
        {
            // Disabled items ignore clicks, so grey words can never be selected.
            isSelected = !isSelected;
            refreshUI();
			if (isSelected)
			{
			    ItemSelectedCount+=1;
			}
			else
			{
			    // Deselecting never lowers the count below zero.
			    if (ItemSelectedCount >= 1)
			    {
                    ItemSelectedCount-=1;   
			    }
			}
			print("ItemSelectedCount:" + ItemSelectedCount);
            // The broadcast goes out after this item's own state is updated; the sender skips
            // itself in its handler because its itemID matches.
            ParentEventManager.Instance.SendEvent("901", itemID + "_" + group);
        }
    }

    public bool IsEnable
    {
        get { return this.isEnable; }
        // Setting IsEnable also clears the selection and redraws, but leaves ItemSelectedCount
        // alone, so callers reset the count themselves.
        set {
            this.isEnable = value;
			this.isSelected = false;
			refreshUI();
        }
    }

    private void otherItemClicked(string strEvent, string args)
    {
        // The event argument has the form "itemID_group", and both parts must parse as integers or
        // this throws.
        string[] strs = args.Split('_');
        int senderItemID = int.Parse(strs[0]);
        int senderGroup = int.Parse(strs[1]);
		// In single mode any other enabled, selected item drops out: with A selected (count 1),
		// clicking B raises the count to 2, A deselects and the count returns to 1.
		if (isSingleMode)
		{
			if (senderItemID != itemID && isEnable && isSelected )
			{
				isSelected = false;
				ItemSelectedCount-=1;  
				refreshUI();
			}
		}
		else
		{
            // With maxSelecteNum 2, A and B selected and C clicked, the count reaches 3; each
            // handler rechecks the shared count, so once one of A or B drops and the count is back
            // to 2, the other stays selected.
            if (ItemSelectedCount > maxSelecteNum && senderItemID != itemID && isEnable && isSelected)
			{
				isSelected = false;
                ItemSelectedCount-=1;   
				refreshUI();
			}
		}
    }
}
