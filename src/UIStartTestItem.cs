/*
 * Toggle button in the start test: a click flips its selection, redraws the background sprite and
 * copies the state into the ParentAppStartTest item whose key is ItemID. Setting ItemID picks the
 * content sprite "问题-" plus the ID, so ItemID must be a key of that item list before the first
 * click.
 */
using UnityEngine;

public class UIStartTestItem : MonoBehaviour
{
    private int itemID;
    private bool bSelected = false;
    public UISprite spriteContent;

    // Use this for initialization
    void Start()
    {
        freshUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called by NGUI's click message rather than through a listener.
    /// </summary>
    void OnClick()
    {
        print("onclick");
        BSelected = !BSelected;
        ParentAppStartTest.getInstance().itemList.getValue(ItemID).bSelected = BSelected;
    }

    public int ItemID
    {
        get { return itemID; }
        set
        {
            itemID = value;
            spriteContent.spriteName = "问题-" + itemID;
            spriteContent.MakePixelPerfect();
        }
    }

    public bool BSelected
    {
        get { return bSelected; }

        set
        {
            bSelected = value;
            freshUI();
        }
    }

    private void freshUI()
    {
        this.GetComponent<UISprite>().spriteName = bSelected ? "问题按钮-选中" : "问题按钮";
    }
}
