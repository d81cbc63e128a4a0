/*
 * Plays one node of a branching parent dialogue as a scrolling chat, then shows that node's
 * choices or result buttons. Start caches template positions and calls RefreshUI, which starts the
 * RefreshNode coroutine. RefreshNode walks the node's contentList from talkIndex, spawning speech
 * bubbles, thought bubbles and aside boxes through SetNormalTalk and SetOs, and waits between
 * items for the time SetWaitTime computes. When the list is finished it calls SetSelect. The
 * static itemY is a layout cursor shared with the item classes: each placed item moves it down.
 * Tip items and the events "2012", "2013" and "2015" pause, skip or resume the walk through
 * talkIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Talk;

public class UIParentTalkNew : MonoBehaviour
{
    /// <summary>
    /// Y of the next item's top in the chat list. It starts at the main-role bubble template's y,
    /// and each placed item lowers it by that item's background height plus a 55 gap.
    /// UIParentTalk_OSItem also changes it while it sizes itself.
    /// </summary>
    public static float itemY;
    /// <summary>
    /// X of other-role bubbles on the left, copied from the other-role template in Start.
    /// </summary>
    private static float itemXLeft;
    /// <summary>
    /// X of bubbles whose speaker is the current node's role, on the right, copied from the
    /// main-role template in Start.
    /// </summary>
    private static float itemXRight;
    private static float itemX;
    public GameObject itemList;
    public GameObject zhuJueItem;
    public GameObject peiJueItem;
    public GameObject osLeft;
    public GameObject osRight;
    /// <summary>
    /// Index in the current node's contentList where RefreshNode starts. Start resets it to 0, and
    /// the "2013" and "2015" handlers add 1 so that a restart begins after the item stored last.
    /// </summary>
    public static int talkIndex = 0;

    /// <summary>
    /// Layout SetSelect builds: 1 text list, 2 two-column pictures, 3 three-column pictures, 4 text
    /// and picture, 5 or 6 result buttons. SetScrollViewInfo sets it from the node each time
    /// RefreshNode runs.
    /// </summary>
    private static int flag;
    public GameObject withoutSelectAndBtn;
    public GameObject withoutSelect;
    public GameObject haveSelect;
    public GameObject selectList;
    public GameObject onlyWordItem;
    public GameObject onlyImage3Item;
    public GameObject onlyImage2Item;
    public GameObject imageAndWordItem;
    
    /// <summary>
    /// Next text-choice y, reset from the template each time SetSelect builds a text list.
    /// </summary>
    public static float itemOnlyWordY;
    /// <summary>
    /// Next position in the three-column picture grid; RefreshUI copies it from the template and
    /// SetSelect advances it.
    /// </summary>
    public static Vector2 itemOnlyImage3;
    /// <summary>
    /// Next position in the two-column picture grid; RefreshUI copies it from the template and
    /// SetSelect advances it.
    /// </summary>
    public static Vector2 itemOnlyImage2;
    /// <summary>
    /// Next text-and-picture choice y. RefreshUI sets it, SetSelect steps it, and
    /// UIParentTalk_WordAndImageItem lowers it further when its label wraps.
    /// </summary>
    public static float itemImageAndWordY;
    /// <summary>
    /// Vertical step between text-only choices.
    /// </summary>
    public float onlyWordChangeY = 161f;
    /// <summary>
    /// Column step (x) and row step (y) of the three-column picture grid.
    /// </summary>
    public Vector2 onlyImage3Change = new Vector2(340f, 267f);
    /// <summary>
    /// Column step (x) and row step (y) of the two-column picture grid.
    /// </summary>
    public Vector2 onlyImage2Change = new Vector2(504f, 374f);
    /// <summary>
    /// Vertical step between text-and-picture choices.
    /// </summary>
    public float imageAndWordChangeY = 320f;
    public UIPanel talkPanel;
    public ParentTalkTreeNode talkNode;
    public UILabel lb_selectQuestionDes;
    public GameObject talkShowResultItem;
    private static Dictionary<string, int> dh;
    private ParentTalkItemBase talkItemBase;
    public UIScrollView scrollView;
    private ParentTalkChoiseItem choiceTemp;
    /// <summary>
    /// Main-role bubble kept by SetNormalTalk when needChange is set, so that SetOs can place a
    /// thought in its slot and push it down.
    /// </summary>
    private UIParentZhuJueTalkItem zhujueItemTemp;
    /// <summary>
    /// Other-role counterpart of zhujueItemTemp.
    /// </summary>
    private UIParentPeiJueItem peijueItemTemp;

	private static Vector3 vecImage3 = new Vector3(-340f, 271f, 0f);
	private static Vector3 vecImage2 = new Vector3(-248f, 204f, 0f);
    /// <summary>
    /// For a speech item with a thought, 0 means its first pass is still due and 1 means the second
    /// pass is due. RefreshNode repeats the same index while the first pass runs.
    /// </summary>
    private int showFlag;

	/// <summary>
	///正常幻灯片时间
	/// </summary>
    private float waitTime = 2f;

	/// <summary>
	///正常幻灯片时间
	/// </summary>
	private readonly float normalTime = 2f;

	/// <summary>
	///泡泡速度
	/// </summary>
    private float talkSpeed;
    /// <summary>
    /// Value of itemY before the latest item was added. RefreshNode compares it with the template's
    /// y to decide whether scrolling is on.
    /// </summary>
    private float lastItemY;
    public GameObject talkAnimation;
    /// <summary>
    /// Stops the walk without building choices. It is set when the node has no items left or when a
    /// tip is open.
    /// </summary>
    private bool breakFlag;

    /// <summary>
    /// Removes the three listeners added in Start, so events raised after this object is gone do
    /// not reach it.
    /// </summary>
    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("2012", new ParentEventManager.EventCallback(this.SetNewNodeInfoReturn));
        ParentEventManager.Instance.RemoveEvent("2015", new ParentEventManager.EventCallback(this.CloseTipBtnReturn));
        ParentEventManager.Instance.RemoveEvent("2013", new ParentEventManager.EventCallback(this.StopCurrentCoroutinueReturn));
    }

    /// <summary>
    /// Handler for "2013". It stops the running walk, advances talkIndex past the stored item and
    /// starts again. The coroutine is started by name, which lets StopCoroutine("RefreshNode") find
    /// it.
    /// </summary>
    private void StopCurrentCoroutinueReturn(string strEvent, string args)
    {
        StopCoroutine("RefreshNode");
        UIParentTalkNew.talkIndex++;
        StartCoroutine("RefreshNode");
    }

    /// <summary>
    /// Handler for "2012". It walks the manager's current node, starting from the current
    /// talkIndex.
    /// </summary>
    private void SetNewNodeInfoReturn(string strEvent, string args)
    {
        StartCoroutine("RefreshNode");
    }

    /// <summary>
    /// Handler for "2015", used after a tip. talkIndex still holds the tip's index, so adding 1
    /// resumes at the item after it.
    /// </summary>
    private void CloseTipBtnReturn(string strEvent, string args)
    {
        UIParentTalkNew.talkIndex++;
        StartCoroutine("RefreshNode");
    }
    // Use this for initialization
    void Start()
    {	/// <summary>
		///監聽
		/// </summary>
        ParentEventManager.Instance.AddEvent("2012", new ParentEventManager.EventCallback(this.SetNewNodeInfoReturn));
        ParentEventManager.Instance.AddEvent("2015", new ParentEventManager.EventCallback(this.CloseTipBtnReturn));
        ParentEventManager.Instance.AddEvent("2013", new ParentEventManager.EventCallback(this.StopCurrentCoroutinueReturn));

        // Placement starts at the main-role template's y. The templates are then hidden, and only
        // their clones are shown.
        itemY = zhuJueItem.transform.localPosition.y;

        itemXLeft = peiJueItem.transform.localPosition.x;
        itemXRight = zhuJueItem.transform.localPosition.x;

        zhuJueItem.gameObject.SetActive(false);
        peiJueItem.gameObject.SetActive(false);

        // Clears progress and earlier answers, so the conversation starts from its first item.
        UIParentTalkNew.talkIndex = 0;
        ParentTalkManage.GetInstance().userSelectList.Clear();
        RefreshUI();
    }

    /// <summary>
    /// Resets the two-pass state, takes fresh starting positions for the picture and
    /// text-and-picture choices, hides the three choice containers, and starts the walk. Btn2Down
    /// also calls it.
    /// </summary>
    private void RefreshUI()
    {
        showFlag = 0;

        itemImageAndWordY = imageAndWordItem.transform.localPosition.y;
        itemOnlyImage3 = new Vector2(onlyImage3Item.transform.localPosition.x, onlyImage3Item.transform.localPosition.y);
        itemOnlyImage2 = new Vector2(onlyImage2Item.transform.localPosition.x, onlyImage2Item.transform.localPosition.y);

        withoutSelectAndBtn.SetActive(false);
        withoutSelect.SetActive(false);
        haveSelect.SetActive(false);

        StartCoroutine("RefreshNode");
    }

    /// <summary>
    /// Walks the current node's content from talkIndex, one item per loop step. Before each visible
    /// item it waits waitTime, which the previous item set, so the earlier bubble stays on screen
    /// for its reading time.
    /// </summary>
    IEnumerator RefreshNode()
    {
        UIParentHeader.getInstance().setHeader(1, ParentTalkInfor.GetInstance().title);
        breakFlag = false;
        talkNode = ParentTalkManage.GetInstance().talkTree.currentNode;
        SetScrollViewInfo();
        // Zero, so the first item appears at once.
        waitTime = 0;
        // If every item was already shown, the flag makes the method end without calling
        // SetSelect.
        if (UIParentTalkNew.talkIndex == talkNode.contentList.Count)
        {
            breakFlag = true;
        }
        for (int i = UIParentTalkNew.talkIndex; i < talkNode.contentList.Count; i++)
        {
            itemList.GetComponent<UIScrollView>().enabled = true;
            scrollView.ResetPosition();

            // Scrolling stays off until the content reaches more than 1800 units below the
            // template's top, measured to the top of the latest item.
            if (zhuJueItem.transform.localPosition.y - lastItemY > 1800)
                itemList.GetComponent<UIScrollView>().enabled = true;
            else
                itemList.GetComponent<UIScrollView>().enabled = false;


            talkItemBase = talkNode.contentList[i];
            switch (talkNode.contentList[i].type)
            {
                case "1":
					// The as cast gives null for any other item class, and the member reads below
					// would then throw.
					ParentTalkItemSpeak itemSpeak = talkItemBase as ParentTalkItemSpeak;

                    yield return new WaitForSeconds(waitTime);
                    talkAnimation.SetActive(false);

                    // Speech with a thought is shown in two passes: i-- repeats the index, and
                    // showFlag picks the half. With asideShowType "1" the thought bubble comes
                    // first, then the speech. Otherwise the speech bubble comes first, and SetOs
                    // puts the thought in its slot and pushes the bubble below. The first pass
                    // uses multiplier 0.5: 20 characters wait 1.7 s instead of 3.4 s.
                    if (!string.IsNullOrEmpty(itemSpeak.talkContent.content) || !string.IsNullOrEmpty(itemSpeak.talkContent.picUrl))
                    {
                        if (itemSpeak.thinkContent != null)
                        {
                            if (!string.IsNullOrEmpty(itemSpeak.thinkContent.asideShowType) && itemSpeak.thinkContent.asideShowType == "1")
                            {
                                if (showFlag == 0)
                                {
                                    SetOs(itemSpeak);
                                    SetWaitTime(itemSpeak.talkContent.content, 0.5f);
                                    showFlag = 1;
                                    i--;
                                }
                                else
                                {
                                    SetNormalTalk(itemSpeak);
                                    SetWaitTime(itemSpeak.talkContent.content);
                                    showFlag = 0;
                                }
                            }
                            else
                            {
                                if (showFlag == 0)
                                {
                                    SetNormalTalk(itemSpeak, true);
                                    SetWaitTime(itemSpeak.talkContent.content, 0.5f);
                                    showFlag = 1;
                                    i--;
                                }
                                else
                                {
                                    SetOs(itemSpeak, true);
                                    SetWaitTime(itemSpeak.talkContent.content);
                                    showFlag = 0;
                                }
                            }
                        }
                        else
                        {
                            SetNormalTalk(itemSpeak);
                            SetWaitTime(itemSpeak.talkContent.content);
                        }
                    }
                    else if (itemSpeak.thinkContent != null)
                    {
                        SetOs(itemSpeak);
                        SetWaitTime(itemSpeak.thinkContent.asideContent);
                    }
                    else
                    {
                        throw new System.Exception("对话内容不能为空");
                    }
                    break;
                case "2":
                   ParentTalkItemAside itemAside = talkItemBase as ParentTalkItemAside;

                   yield return new WaitForSeconds(waitTime);
                   talkAnimation.SetActive(false);

                   // The aside box goes at the cursor. The cursor then drops by the template's
                   // background height plus 55.
                   lastItemY = itemY;
                   UIParentWithoutSelectAndBtn itemWithoutSelectAndBtn = NGUITools.AddChild(itemList, withoutSelectAndBtn).GetComponent<UIParentWithoutSelectAndBtn>();
                   itemWithoutSelectAndBtn.gameObject.SetActive(true);
                   Vector3 vecWithoutSelectAndBtn = withoutSelectAndBtn.transform.localPosition;
                   itemWithoutSelectAndBtn.transform.localPosition = new Vector3(vecWithoutSelectAndBtn.x, itemY, vecWithoutSelectAndBtn.z);
                   itemWithoutSelectAndBtn.SetContent(itemAside.content);

                   SetWaitTime(itemAside.content, 1);
                   itemY -= withoutSelectAndBtn.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                   break;
                // Type "3" items add nothing and leave waitTime unchanged.
                case "3":
                    break;
                case "4":
                    // Tip: opens a popup with the close label and passes showTime parsed as a
                    // float; float.Parse throws on text that is not a number. The walk then stops,
                    // and the "2015" handler resumes it.
                    ParentTalkItemTips itemTip = talkItemBase as ParentTalkItemTips;
                    UIParentComfirm.instance.TalkShowTipsBtn(itemTip.content, null, "关闭", float.Parse(itemTip.showTime));
                    breakFlag = true;
                    break;
                default:
                    break;
            }
            // Records the index handled last, which the event handlers use to resume. During the
            // first pass of a two-pass item, i has already been decremented, so this value is one
            // lower.
            UIParentTalkNew.talkIndex = i;
            if (breakFlag)
            {
                break;
            }
            // While more items remain, the typing animation sits at the cursor for the next item.
            // For an item that is not a speech item, the cast passes null.
            if (i + 1 < talkNode.contentList.Count)
            {
                talkAnimation.SetActive(true);
                Vector3 vecAni = talkAnimation.transform.localPosition;
                talkAnimation.transform.localPosition = new Vector3(vecAni.x, itemY, vecAni.z);
                talkAnimation.GetComponent<UIParentTalkAnimationItem>().SetContent(talkNode.contentList[i + 1] as ParentTalkItemSpeak, waitTime, talkNode.contentList[i + 1].type);
            }
        }
        // breakFlag is cleared for the next run. Choices appear only when the walk reached the end
        // of the list.
        if (breakFlag)
            breakFlag = false;
        else
            SetSelect();
    }

    /// <summary>
    /// Builds the node's ending UI according to flag. Choice layouts fill the lists under
    /// selectList from childNodeList; result layouts append one result item to the chat list and
    /// move the cursor.
    /// </summary>
    private void SetSelect()
    {
        itemList.GetComponent<UIScrollView>().enabled = true;

        switch (flag)
        {
            case 1:
                // Narrows the clip from the 1792-high region set by SetScrollViewInfo to 652 high,
                // centred at y 994.
                talkPanel.baseClipRegion = new Vector4(0f, 994f, 1080f, 652f);
                scrollView.ResetPosition();
                haveSelect.SetActive(true);
                itemOnlyWordY = onlyWordItem.transform.localPosition.y;

                // Text choices from an earlier build are destroyed at once with DestroyImmediate,
                // so the new list starts empty.
                UIParentTalk_WordItem[] onlyWordItems = selectList.transform.FindChild("OnlyWordList").gameObject.GetComponentsInChildren<UIParentTalk_WordItem>();
                foreach (var item in onlyWordItems)
                {
                    DestroyImmediate(item.gameObject);
                }
                // Choices stack down from the template: with the template at y 0 and step 161,
                // three choices sit at 0, -161 and -322.
                for (int i = 0; i < talkNode.childNodeList.Count; i++)
                {
                    choiceTemp = talkNode.childNodeList[i];
                    UIParentTalk_WordItem itemWord = NGUITools.AddChild(selectList.transform.FindChild("OnlyWordList").gameObject, onlyWordItem).GetComponent<UIParentTalk_WordItem>();
                    itemWord.gameObject.SetActive(true);
                    itemWord.SetContent(choiceTemp.content, choiceTemp.nodeId);
                    Vector3 vecWord = onlyWordItem.transform.localPosition;
                    itemWord.transform.localPosition = new Vector3(vecWord.x, itemOnlyWordY, vecWord.z);
                    itemOnlyWordY -= onlyWordChangeY;
                }
                break;
            case 2:
                haveSelect.SetActive(true);
                // The text choices of an earlier node would show again with the panel.
                foreach (UIParentTalk_WordItem item in selectList.GetComponentsInChildren<UIParentTalk_WordItem>())
                    DestroyImmediate(item.gameObject);
                for (int i = 0; i < talkNode.childNodeList.Count; i++)
                {
                    choiceTemp = talkNode.childNodeList[i];
                    UIParentTalk_ImageItem itemImage = NGUITools.AddChild(selectList.transform.FindChild("OnlyImage2List").gameObject, onlyImage2Item).GetComponent<UIParentTalk_ImageItem>();
                    itemImage.gameObject.SetActive(true);
                    itemImage.SetContent(2, choiceTemp.picUrl);
                    Vector3 vecImage = onlyImage2Item.transform.localPosition;
                    itemImage.transform.localPosition = new Vector3(itemOnlyImage2.x, itemOnlyImage2.y, vecImage.z);
                    // Two per row, starting from the position RefreshUI cached. After an odd
                    // index, x returns to the template column and y drops 374; otherwise x moves
                    // 504 right. From (x0, y0) the choices go to (x0, y0), (x0+504, y0), (x0,
                    // y0-374).
                    if (i % 2 == 1)
                    {
                        itemOnlyImage2.x = onlyImage2Item.transform.localPosition.x;
                        itemOnlyImage2.y -= onlyImage2Change.y;
                    }
                    else
                        itemOnlyImage2.x += onlyImage2Change.x;
                }
                break;
            case 3:
                haveSelect.SetActive(true);
                foreach (UIParentTalk_WordItem item in selectList.GetComponentsInChildren<UIParentTalk_WordItem>())
                    DestroyImmediate(item.gameObject);
                for (int i = 0; i < talkNode.childNodeList.Count; i++)
                {
                    choiceTemp = talkNode.childNodeList[i];
                    UIParentTalk_ImageItem itemImage = NGUITools.AddChild(selectList.transform.FindChild("OnlyImage3List").gameObject, onlyImage3Item).GetComponent<UIParentTalk_ImageItem>();
                    itemImage.gameObject.SetActive(true);
                    itemImage.SetContent(3, choiceTemp.picUrl);
                    Vector3 vecImage = onlyImage3Item.transform.localPosition;
                    itemImage.transform.localPosition = new Vector3(itemOnlyImage3.x, itemOnlyImage3.y, vecImage.z);

                    // Three per row: x steps 340 right and returns to the template column after
                    // indexes 2, 5 and so on, while y drops 267.
                    if (i % 3 == 2)
                    {
                        itemOnlyImage3.x = onlyImage3Item.transform.localPosition.x;
                        itemOnlyImage3.y -= onlyImage3Change.y;
                    }
                    else
                        itemOnlyImage3.x += onlyImage3Change.x;
                }
                break;
            case 4:
                haveSelect.SetActive(true);
                foreach (UIParentTalk_WordItem item in selectList.GetComponentsInChildren<UIParentTalk_WordItem>())
                    DestroyImmediate(item.gameObject);
                for (int i = 0; i < talkNode.childNodeList.Count; i++)
                {
                    choiceTemp = talkNode.childNodeList[i];
                    // Choices stack down by 320. A wrapped label makes
                    // UIParentTalk_WordAndImageItem lower itemImageAndWordY further, which moves
                    // every later choice down as well.
                    UIParentTalk_WordAndImageItem itemWordAndImage = NGUITools.AddChild(selectList.transform.FindChild("ImageAndWordList").gameObject, imageAndWordItem).GetComponent<UIParentTalk_WordAndImageItem>();
                    itemWordAndImage.gameObject.SetActive(true);
                    itemWordAndImage.SetContent(choiceTemp.content, choiceTemp.picUrl);
                    Vector3 vecWordAndImage = imageAndWordItem.transform.localPosition;
                    itemWordAndImage.transform.localPosition = new Vector3(vecWordAndImage.x, itemImageAndWordY, vecWordAndImage.z);
                    itemImageAndWordY -= imageAndWordChangeY;
                }
                break;
            case 5:
                // The result item joins the chat list at the cursor like a bubble. Cases 5 and 6
                // build the same item and differ only in the handleTypes value that chose them.
                UIParentTalkShowResultItem itemShowText = NGUITools.AddChild(itemList, talkShowResultItem).GetComponent<UIParentTalkShowResultItem>();
                itemShowText.gameObject.SetActive(true);
                Vector3 vecShowText = talkShowResultItem.transform.localPosition;
                itemShowText.transform.localPosition = new Vector3(vecShowText.x, itemY, vecShowText.z);
                itemShowText.SetContent(talkNode.buttonNames, talkNode.handleTypes);
                itemY -= itemShowText.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                break;
            case 6:
                UIParentTalkShowResultItem itemShowScene = NGUITools.AddChild(itemList, talkShowResultItem).GetComponent<UIParentTalkShowResultItem>();
                itemShowScene.gameObject.SetActive(true);
                Vector3 vecShowScene = talkShowResultItem.transform.localPosition;
                itemShowScene.transform.localPosition = new Vector3(vecShowScene.x, itemY, vecShowScene.z);
                itemShowScene.SetContent(talkNode.buttonNames, talkNode.handleTypes);
                itemY -= itemShowScene.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                break;
            default:
                break;
        }
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Sets the delay before the next item. From 32 characters it is 5.44 s plus 0.08 s per extra
    /// character, so 57 characters give 7.44 s. Below 32 it is 0.17 s per character times mul, with
    /// a 1 s floor, so 5 characters give 1 s. At mul 1 the two rules meet at 5.44 s, and mul only
    /// affects short text. A null content throws.
    /// </summary>
    private void SetWaitTime(string content, float mul = 1)
    {
        if (content.Length >= 32)
            waitTime = 5.44f + (content.Length - 32) * 0.08f;
        else
        {
            waitTime = content.Length * 0.17f * mul;
            if (waitTime < 1)
                waitTime = 1;
        }
    }

    /// <summary>
    /// Picks flag from handleTypes[0], and for choices ("1") it looks only at the first child. Text
    /// alone gives 1; picture alone gives 2 for more than six choices and 3 otherwise; both give 4;
    /// neither throws. "2" gives 6, and anything else gives 5. An empty handleTypes list throws,
    /// and so does an empty childNodeList when the type is "1". The method then sets the
    /// full-height clip region that SetSelect's case 1 narrows.
    /// </summary>
    private void SetScrollViewInfo()
    {
        talkNode = ParentTalkManage.GetInstance().talkTree.currentNode;
        if (talkNode.handleTypes[0] == "1")
        {
            if (!string.IsNullOrEmpty(talkNode.childNodeList[0].content) && string.IsNullOrEmpty(talkNode.childNodeList[0].picUrl))
                flag = 1;
            else if (string.IsNullOrEmpty(talkNode.childNodeList[0].content) && !string.IsNullOrEmpty(talkNode.childNodeList[0].picUrl))
            {
                if (talkNode.childNodeList.Count > 6)
                    flag = 2;
                else
                    flag = 3;
            }
            else if (!string.IsNullOrEmpty(talkNode.childNodeList[0].content) && !string.IsNullOrEmpty(talkNode.childNodeList[0].picUrl))
                flag = 4;
            else
                throw new System.Exception("选项内容不能为空");
        }
        else if (talkNode.handleTypes[0] == "2")
        {
          flag=6;
        }
		else{
			flag=5;
		}

        talkPanel.baseClipRegion = new Vector4(0f, 424f, 1080f, 1792f);
    }

    /// <summary>
    /// Adds a speech bubble at the cursor. It goes on the right with the main template when the
    /// speaker is the node's role, and on the left otherwise. The picture URL is looked up in
    /// allResourceList by picUrl, and role_expression names the face sprite. With needChange the
    /// bubble is kept for SetOs. Nothing is added when talkContent is null.
    /// </summary>
    private void SetNormalTalk(ParentTalkItemSpeak itemSpeak, bool needChange = false)
    {
        lastItemY = itemY;
        if (itemSpeak.talkContent != null)
        {
            if (itemSpeak.role == ParentTalkManage.GetInstance().talkTree.currentNode.role)
            {
                itemX = itemXRight;
                UIParentZhuJueTalkItem itemZhuJue = NGUITools.AddChild(itemList, zhuJueItem).GetComponent<UIParentZhuJueTalkItem>();
                itemZhuJue.gameObject.SetActive(true);

                if (needChange)
                    zhujueItemTemp = itemZhuJue;

                itemZhuJue.SetContent(itemSpeak.talkContent.content,
                    string.IsNullOrEmpty(itemSpeak.talkContent.picUrl) ? string.Empty : ParentTalkManage.GetInstance().allResourceList.getValue(itemSpeak.talkContent.picUrl).resourseUrl,
                    itemSpeak.role + "_" + itemSpeak.talkContent.expression);
                itemZhuJue.transform.localPosition = new Vector3(itemX, itemY, 0);
                itemY -= itemZhuJue.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;

            }
            else
            {
                itemX = itemXLeft;
                UIParentPeiJueItem itemPeiJue = NGUITools.AddChild(itemList, peiJueItem).GetComponent<UIParentPeiJueItem>();
                itemPeiJue.gameObject.SetActive(true);

                if (needChange)
                    peijueItemTemp = itemPeiJue;

                itemPeiJue.SetContent(itemSpeak.talkContent.content,
                    string.IsNullOrEmpty(itemSpeak.talkContent.picUrl) ? string.Empty : ParentTalkManage.GetInstance().allResourceList.getValue(itemSpeak.talkContent.picUrl).resourseUrl,
                    itemSpeak.role + "_" + itemSpeak.talkContent.expression);
                itemPeiJue.transform.localPosition = new Vector3(itemX, itemY, 0);
                itemY -= itemPeiJue.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
            }

        }

    }

    /// <summary>
    /// Adds a thought bubble. Without needChange it goes at the cursor with the role sprite, using
    /// style 4 on the left and 2 on the right. With needChange it takes the y of the bubble
    /// SetNormalTalk kept and pushes that bubble below it. Example: a bubble at 0, 100 high, leaves
    /// the cursor at -155; an 80-high right-side thought moves the bubble to -155+100-80+55 = -80
    /// and the cursor to -235, which keeps the 55 gap. The left side uses 45 instead of 55.
    /// </summary>
    private void SetOs(ParentTalkItemSpeak itemSpeak, bool needChange = false)
    {
        lastItemY = itemY;
        if (itemSpeak.thinkContent != null)
        {
            if (needChange)
            {
                if (itemSpeak.role != ParentTalkManage.GetInstance().talkTree.currentNode.role)
                {
                    float dY = peijueItemTemp.transform.localPosition.y;

                    itemX = -383.6f;
                    UIParentTalk_OSItem itemOs = NGUITools.AddChild(itemList, osLeft).GetComponent<UIParentTalk_OSItem>();
                    itemOs.gameObject.SetActive(true);
                    itemOs.SetContent(3, itemSpeak.thinkContent.asideContent);
                    itemOs.transform.localPosition = new Vector3(itemX, dY, 0);

                    Vector3 vecPeiJue = peijueItemTemp.transform.localPosition;
                    peijueItemTemp.transform.localPosition = new Vector3(vecPeiJue.x, itemY + peijueItemTemp.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height - itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 45, vecPeiJue.z);

                    itemY += 55;
                    itemY -= itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;

                }
                else
                {
                    float dY = zhujueItemTemp.transform.localPosition.y;

                    itemX = -259.1f;
                    UIParentTalk_OSItem itemOs = NGUITools.AddChild(itemList, osRight).GetComponent<UIParentTalk_OSItem>();
                    itemOs.gameObject.SetActive(true);
                    itemOs.SetContent(1, itemSpeak.thinkContent.asideContent);
                    itemOs.transform.localPosition = new Vector3(itemX, dY, 0);

                    Vector3 vecPeiJue = zhujueItemTemp.transform.localPosition;
                    zhujueItemTemp.transform.localPosition = new Vector3(vecPeiJue.x, itemY + zhujueItemTemp.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height - itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55, vecPeiJue.z);

                    itemY += 55;
                    itemY -= itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                }
            }
            else
            {
                if (itemSpeak.role != ParentTalkManage.GetInstance().talkTree.currentNode.role)
                {
                    itemX = -383.6f;
                    UIParentTalk_OSItem itemOs = NGUITools.AddChild(itemList, osLeft).GetComponent<UIParentTalk_OSItem>();
                    itemOs.gameObject.SetActive(true);
                    itemOs.SetContent(4, itemSpeak.thinkContent.asideContent, itemSpeak.role + "_" + itemSpeak.talkContent.expression);
                    itemOs.transform.localPosition = new Vector3(itemX, itemY, 0);
                    itemY -= itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                }
                else
                {
                    itemX = -259.1f;
                    UIParentTalk_OSItem itemOs = NGUITools.AddChild(itemList, osRight).GetComponent<UIParentTalk_OSItem>();
                    itemOs.gameObject.SetActive(true);
                    itemOs.SetContent(2, itemSpeak.thinkContent.asideContent, itemSpeak.role + "_" + itemSpeak.talkContent.expression);
                    itemOs.transform.localPosition = new Vector3(itemX, itemY, 0);
                    itemY -= itemOs.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 55;
                }
            }

        }
    }

    /// <summary>
    /// Each button handler sets the static layout flag and reloads the "parentTalkNew" scene.
    /// Btn2Down also restarts the walk before the reload.
    /// </summary>
    public void Btn1Down()
    {
        flag = 1;
        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public void Btn2Down()
    {
        flag = 2;
        RefreshUI();

        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public void Btn3Down()
    {
        flag = 3;
        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public void Btn4Down()
    {
        flag = 4;
        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public void Btn5Down()
    {
        flag = 5;
        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public void Btn6Down()
    {
        flag = 6;
        ParentScenesManager.getInstance().gotoScene("parentTalkNew");
    }

    public static void SetHaveSelectActive(bool active)
    {
    }
}
