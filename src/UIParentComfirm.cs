using System.Collections;
using UnityEngine;

/// <summary>
/// Scene-wide popup host for plain tips, tips with one button, two-button confirms and a scrollable
/// talk tip. Callers reach it through the static instance.
/// </summary>
public class UIParentComfirm : MonoBehaviour
{
    public GameObject tipsGo;
    public GameObject comfirmGo;
    public GameObject tipsWithBtnGo;

    /// <summary>
    /// Set in Awake so other scripts' Start can already call it; the last instance to wake wins.
    /// </summary>
    public static UIParentComfirm instance;

    /// <summary>
    /// Each popup kind keeps only one pending callback, so showing it again replaces the callback
    /// of the one still open.
    /// </summary>
    CallBack tipsClickCallBack;
    CallBack tipsBtnCallBack;
    CallBack comfirmOKCallBack;
    CallBack comfirmCancelCallBack;
    /// <summary>
    /// The plain tip's running close timer, and the growth that the button tip, the confirm dialog
    /// and the talk tip currently carry beyond their one-line layout.
    /// </summary>
    Coroutine tipsVanish;
    float tipsBtnGrowth;
    float comfirmGrowth;
    float talkTipsGrowth;

    public GameObject talkTipsWithBtnGo;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        tipsGo.SetActive(false);
        comfirmGo.SetActive(false);
        tipsWithBtnGo.SetActive(false);


        talkTipsWithBtnGo.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public delegate void CallBack();

    /// <summary>
    /// Plain tip that closes itself after 2.5 seconds or on click, then runs the optional callback.
    /// </summary>
    public void ShowTips(string msg, CallBack clickCallBack = null)
    {
        tipsClickCallBack = clickCallBack;
        GameObject go = tipsGo.gameObject;
        // A new call stops the timer of the tip still open, so an older timer cannot close a newer
        // tip early.
        if (tipsVanish != null)
        {
            StopCoroutine(tipsVanish);
        }
        tipsVanish = StartCoroutine(TipsAutoVanish(go));
        go.SetActive(true);
        var lbl = go.transform.Find("lblContent").GetComponent<UILabel>();

        lbl.text = msg;
        UISprite si = go.transform.Find("panel").GetComponent<UISprite>();
        // Rough line count from label height over font size plus spacing; the panel is then 133
        // units per line, and zero lines gives a zero-height panel.
        int lineNum = ((int)lbl.localSize.y) / (lbl.fontSize + lbl.spacingX);
        si.height = 133 * lineNum;
        UIEventListener.Get(go).onClick = OnTipsClick;

    }

    IEnumerator TipsAutoVanish(GameObject currentGo)
    {
        yield return new WaitForSeconds(2.5f);
        // The callback fires whether the tip closes by timeout or by click; a click stops this
        // timer, so it fires once.
        OnTipsClick(currentGo);
    }

    public void OnTipsClick(GameObject go)
    {
        StopCoroutine(tipsVanish);
        go.SetActive(false);
        if (tipsClickCallBack != null)
        {
            tipsClickCallBack();
        }

    }

    /// <summary>
    /// A closeTime of -1 means the popup stays until the button is pressed.
    /// </summary>
    public void ShowTipsBtn(string msg, CallBack okCallBack, string ok_Content = "好的", float closeTime = -1)
    {
        tipsBtnCallBack = okCallBack;
        GameObject go = tipsWithBtnGo.gameObject;
        if (closeTime != -1)
        {
            StartCoroutine(TipsBtnAutoVanish(go, closeTime));
        }
        go.SetActive(true);
        var lbl = go.transform.Find("lblContent").GetComponent<UILabel>();

        lbl.text = msg;

        // 56 is treated as the one-line label height, so only the extra height grows the panel.
        // Example: a label 140 high gives 84, the panel grows by 84 and the button moves down by
        // 84. A repeated show moves only by the difference from the growth already applied.
        float tempHeight = lbl.height - 56 - tipsBtnGrowth;
        tipsBtnGrowth += tempHeight;
        UISprite si = go.transform.Find("panel").GetComponent<UISprite>();
        si.height += (int)tempHeight;
        GameObject ok_go = go.transform.Find("lb_OK").GetComponent<UIButton>().gameObject;
        UIEventListener.Get(ok_go).onClick = OnTipsBtnClick;

        go.transform.Find("lb_OK").GetComponent<UILabel>().text = ok_Content;
        go.transform.Find("lb_OK").transform.localPosition = new Vector3(-4.8f, go.transform.Find("lb_OK").transform.localPosition.y - tempHeight, 0);

        go.transform.Find("spr_ShuiPing").transform.localPosition = new Vector3(go.transform.Find("spr_ShuiPing").transform.localPosition.x, go.transform.Find("spr_ShuiPing").transform.localPosition.y - tempHeight, 0);
    }

    IEnumerator TipsBtnAutoVanish(GameObject currentGo, float closeTime)
    {
        yield return new WaitForSeconds(closeTime);
        // The check reads the popup's parent, the host, which stays visible, so a popup already
        // dismissed runs its callback and event 2015 a second time; the talk page's choices after a
        // closing tip wait for that second event. The close presses the popup's button.
        if (currentGo.transform.parent.gameObject.activeInHierarchy)
        {
            OnTipsBtnClick(currentGo.transform.Find("lb_OK").gameObject);
        }
    }

    public void OnTipsBtnClick(GameObject go)
    {
        // The button is a child of the popup, so its parent is the object that gets hidden.
        go.transform.parent.gameObject.SetActive(false);
        if (tipsBtnCallBack != null)
        {
            tipsBtnCallBack();
        }
        // Event 2015 is sent after every tips-button close, whether by click or by timeout.
        ParentEventManager.Instance.SendEvent("2015", null);
    }

    /// <summary>
    /// Both callbacks may be null; either button then only hides the dialog.
    /// </summary>
    public void ShowComfirm(string msg, CallBack okCallBack, CallBack cancelCallBack, string ok_Content = "好的", string cancel_Content = "取消")
    {
        comfirmOKCallBack = okCallBack;
        comfirmCancelCallBack = cancelCallBack;
        GameObject go = comfirmGo.gameObject;
        go.SetActive(true);
        var lbl = go.transform.Find("lblContent").GetComponent<UILabel>();

        lbl.text = msg;
        // Same 56 baseline as the button tip; the panel, both buttons and the divider lines all
        // move down by the extra height not yet applied.
        float tempHeight = lbl.height - 56 - comfirmGrowth;
        comfirmGrowth += tempHeight;

        UISprite si = go.transform.Find("panel").GetComponent<UISprite>();
        si.height += (int)tempHeight;
        GameObject ok_go = go.transform.Find("lb_OK").GetComponent<UIButton>().gameObject;
        GameObject cancel_go = go.transform.Find("lb_Cancel").GetComponent<UIButton>().gameObject;
        UIEventListener.Get(ok_go).onClick = OnConfirmOKClick;
        UIEventListener.Get(cancel_go).onClick = OnConfirmCancelClick;


        go.transform.Find("lb_OK").GetComponent<UILabel>().text = ok_Content;

        go.transform.Find("lb_Cancel").GetComponent<UILabel>().text = cancel_Content;

        go.transform.Find("lb_OK").transform.localPosition = new Vector3(go.transform.Find("lb_OK").transform.localPosition.x, go.transform.Find("lb_OK").transform.localPosition.y - tempHeight, 0);

        go.transform.Find("Texture_ShuiPing").transform.localPosition = new Vector3(go.transform.Find("Texture_ShuiPing").transform.localPosition.x, go.transform.Find("Texture_ShuiPing").transform.localPosition.y - tempHeight, 0);

        go.transform.Find("Texture_ChuiZhi").transform.localPosition = new Vector3(go.transform.Find("Texture_ChuiZhi").transform.localPosition.x, go.transform.Find("Texture_ChuiZhi").transform.localPosition.y - tempHeight, 0);

        go.transform.Find("lb_Cancel").transform.localPosition = new Vector3(go.transform.Find("lb_Cancel").transform.localPosition.x, go.transform.Find("lb_Cancel").transform.localPosition.y - tempHeight, 0);


    }

    public void OnConfirmOKClick(GameObject go)
    {
        go.transform.parent.gameObject.SetActive(false);
        if (comfirmOKCallBack != null)
        {
            comfirmOKCallBack();
        }

    }

    public void OnConfirmCancelClick(GameObject go)
    {
        go.transform.parent.gameObject.SetActive(false);
        if (comfirmCancelCallBack != null)
        {
            comfirmCancelCallBack();
        }
    }
    /// <summary>
    /// Like ShowTipsBtn, but the panel is capped at 1000 high and scrolls past that.
    /// </summary>
    public void TalkShowTipsBtn(string msg, CallBack okCallBack, string ok_Content = "好的", float closeTime = -1)
    {
        tipsBtnCallBack = okCallBack;
        GameObject go = talkTipsWithBtnGo.gameObject;
        GameObject go1 = go.transform.FindChild("PanelTips").gameObject;
        if (closeTime != -1)
        {
            // The timer gets the root object, so TipsBtnAutoVanish checks the root and calls
            // OnTipsBtnClick with its button.
            StartCoroutine(TipsBtnAutoVanish(go, closeTime));
        }
        go.SetActive(true);
        var lbl = go1.transform.Find("lblContent").GetComponent<UILabel>();

        lbl.text = msg;

        float tempHeight = lbl.height - 56 - talkTipsGrowth;
        float tempHeight1;
        UISprite si = go.transform.Find("panel").GetComponent<UISprite>();
        // Clamp: tempHeight1 keeps the growth actually applied. Example: panel 900 and extra 300
        // gives height 1000 and growth 100.
        if (si.height + (int)tempHeight > 1000)
        {
            tempHeight1 = 1000 - si.height;
            si.height = 1000;
        }
        else
        {
            tempHeight1 = (int)tempHeight;
            si.height += (int)tempHeight;
        }
        talkTipsGrowth += tempHeight1;
        // Scrolling is only turned on when the cap was reached; ResetPosition moves the content
        // back to its start.
        if (si.height == 1000)
        {
            go1.GetComponent<UIScrollView>().enabled = true;
            go1.GetComponent<UIScrollView>().ResetPosition();
        }
        else
        {
            go1.GetComponent<UIScrollView>().enabled = false;
        }
        GameObject ok_go = go.transform.Find("lb_OK").GetComponent<UIButton>().gameObject;
        UIEventListener.Get(ok_go).onClick = OnTipsBtnClick2;

        go.transform.Find("lb_OK").GetComponent<UILabel>().text = ok_Content;
        // The button and divider move by half the growth, unlike ShowTipsBtn which moves them by
        // the full growth.
        go.transform.Find("lb_OK").transform.localPosition = new Vector3(-4.8f, go.transform.Find("lb_OK").transform.localPosition.y - tempHeight1 / 2, 0);

        go.transform.Find("spr_ShuiPing").transform.localPosition = new Vector3(go.transform.Find("spr_ShuiPing").transform.localPosition.x, go.transform.Find("spr_ShuiPing").transform.localPosition.y - tempHeight1 / 2, 0);
    }

    /// <summary>
    /// Hides the root object directly, because this button's parent is not the popup root.
    /// </summary>
    public void OnTipsBtnClick2(GameObject go)
    {
        talkTipsWithBtnGo.SetActive(false);
        if (tipsBtnCallBack != null)
        {
            tipsBtnCallBack();
        }
        ParentEventManager.Instance.SendEvent("2015", null);
    }
}
