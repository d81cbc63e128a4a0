/*
 * Builds the parent method list page. Start sets the header, then either requests the list over
 * the network or, when the manager already has a current method ID, draws it at once from
 * ParentMethodManager. The network reply arrives as event "18", and its handler redraws the list.
 * Event "1010" opens the current method's url in a web view. Both handlers are added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using LitJson;


public class UIParentMethod : MonoBehaviour
{
    public GameObject methodList;//方法列表面板
    public GameObject methodItem;//方法item

    /// <summary>
    /// Running y for the next row. It starts at the template's own y and drops by one row height
    /// plus 3 for each method that is shown.
    /// </summary>
    private float itemY;
    private float itemHeight;

	// Use this for initialization
	void Start ()
	{
	    UIParentHeader.getInstance().setHeader(1, "方法", false, null, null);
        // Row height is read once from the template's Texture_Bg child, before any row is placed.
        itemHeight = methodItem.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height;

        if (ParentMethodManager.getInstance().currentMethodID == null)
        {
            NetTest.GetMethod();
        }
        else
        {
            RefreshMethodList();
        }

        ParentScenesManager.getInstance().SceneLoaded();

        ParentEventManager.Instance.AddEvent("18", MethodListReturn);
        ParentEventManager.Instance.AddEvent("1010", MethodIsFinishReturn);

        LogRecord.methodListLog();
	}

    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("18", MethodListReturn);
        ParentEventManager.Instance.RemoveEvent("1010", MethodIsFinishReturn);
    }

    /// <summary>
    /// 方法列表返回
    /// </summary>
    private void MethodListReturn(string strEvent, string args)
    {
        RefreshMethodList();
    }

    /// <summary>
    /// 刷新方法列表
    /// </summary>
    private void RefreshMethodList()
    {
        // methodPositionChange is the offset saved when a row was opened (panel y + 548), so the
        // panel goes back to y = -548 + offset. The clip offset moves the same amount the other
        // way so the visible content stays aligned. Example: a saved 300 puts the panel at y =
        // -248 and lowers clipOffset.y by 300.
        methodList.GetComponent<UIPanel>().transform.localPosition = new Vector3(0, -548 + ParentMethodManager.getInstance().methodPositionChange, 0);
        Vector2 offset = methodList.GetComponent<UIPanel>().clipOffset;
        methodList.GetComponent<UIPanel>().clipOffset = new Vector2(offset.x, offset.y - ParentMethodManager.getInstance().methodPositionChange);

        itemY = methodItem.transform.localPosition.y;
        for (int i = 0; i < ParentMethodManager.getInstance().methodList.Length(); i++)
        {
            ParentMethod method = ParentMethodManager.getInstance().methodList.getValueByIndex(i);
            // Only methods whose showStatus is the string "true" get a row. The index i passed to
            // the row is its position in the full list, hidden methods included.
            if (method.showStatus == "true")
            {
                UIParentMethodItem itemObj = NGUITools.AddChild(methodList, methodItem).GetComponent<UIParentMethodItem>();
                itemObj.gameObject.SetActive(true);
                itemObj.setContent(method, i);
                Vector3 objPosition = itemObj.transform.localPosition;
                itemObj.transform.localPosition = new Vector3(objPosition.x, itemY, objPosition.z);
                itemY -= (itemHeight + 3);
            }
        }

        // Scrolling is turned on only when the rows run below y = -225.
        if (itemY < -225)
            methodList.GetComponent<UIScrollView>().enabled = true;
        else
            methodList.GetComponent<UIScrollView>().enabled = false;
    }

    public void GotoTest()
    {
        Application.LoadLevel("Test");
    }

    private void MethodIsFinishReturn(string strEvent, string args)
    {
        CommonUtil.gotoWebView(ParentMethodManager.getInstance().CurrentMethod.url);
    }

    public void Go()
    {
        UIParentTalkIntro.flagLaoWang = true;
    }

    public void Go1()
    {
        UIParentTalkIntro.flagLaoWang = false;
    }
}
