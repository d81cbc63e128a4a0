/*
 * Handles the login screen. loginDown checks the phone and password, sends NetTest.userLogin and
 * sets UIParentFirstPageManage.isLogin. Replies come back as ParentEventManager events registered
 * in Start and removed in OnDestroy. Event "5" stores the credentials in ParentUser, "3" chooses
 * the next scene, "10001" offers registration, "501" reports a mismatch, and "17" handles a client
 * update before token login. The register and guest buttons first check for a network connection.
 */
using UnityEngine;

public class UIParentLogin : MonoBehaviour
{
    /// <summary>
    /// Rewritten every frame from the name field by Update, so other code can read the number as
    /// typed, untrimmed.
    /// </summary>
    public static string number = string.Empty;

    public UIInput iptUserName;
    public UIInput iptUserPwd;

    /// <summary>
    /// Static, so it keeps the last value loginDown set, and userLoginReturn later copies it into
    /// ParentUser.
    /// </summary>
    public static string userNameInput;
    public string userPwdInput;
    public GameObject registerButton;
    // Use this for initialization	
    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "登录", true);
        UmengAnalysis.instance.pageEnter("parentLogin");

        ParentEventManager.Instance.AddEvent("3", userInfoReturn);
        ParentEventManager.Instance.AddEvent("5", userLoginReturn);
        ParentEventManager.Instance.AddEvent("17", clientUpdateReturn);


        ParentEventManager.Instance.AddEvent("10001", errorUserExist);
        ParentEventManager.Instance.AddEvent("501", ErrorPsw);
    }

    void OnDestroy()
    {
        UmengAnalysis.instance.pageExit("parentLogin");
        ParentEventManager.Instance.RemoveEvent("3", userInfoReturn);
        ParentEventManager.Instance.RemoveEvent("5", userLoginReturn);
        ParentEventManager.Instance.RemoveEvent("10001", errorUserExist);
        ParentEventManager.Instance.RemoveEvent("17", clientUpdateReturn);
        ParentEventManager.Instance.RemoveEvent("501", ErrorPsw);
    }

    // Update is called once per frame
    void Update()
    {
        number = iptUserName.value;
    }

    public void loginDown()
    {
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
            return;
        }

        userNameInput = iptUserName.value.Trim();
        userPwdInput = iptUserPwd.value;
        // The phone is checked before the password, and only one tip shows per press. isLogin is
        // set as soon as the request is sent, before any reply arrives.
        if (!CommonUtil.IsTelephone(userNameInput) || userNameInput == null)
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
        }
        else if (!CommonUtil.IsPwdRight(userPwdInput) || userPwdInput == null)
        {
            UIParentComfirm.instance.ShowTips("请输入正确的密码");
        }
        else
        {
            NetTest.userLogin(userNameInput, userPwdInput);
            UIParentFirstPageManage.isLogin = true;
        }
    }

    void errorUserExist(string strEvent, string args)
    {

        //弹出确认，提示是否转到注册页进行
        UIParentComfirm.instance.ShowComfirm(args, GotoRegister, null);
    }

    void ErrorPsw(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTips("手机号和密码不匹配，请重新输入");
    }

    public void GotoRegister()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Register);
    }

    public void registerDown(GameObject go)
    {
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
            return;
        }
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Register);
    }

    public void vistorDown()
    {
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
            return;
        }
        NetTest.userAutoLogin();
    }

    public void forgetPwdDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FindPsw);
    }

    /// <summary>
    /// After login it returns to the saved key scene, or else the top of the stack. Top-level
    /// scenes send a logged-in user to the My page instead; a guest goes back.
    /// </summary>
    void userInfoReturn(string strEvent, string args)
    {
        // The key scene is read before backToKeyScene runs, so its name stays available after that
        // call. When there is none, the stack's top after backToKeyScene is used.
        string tempKey = string.Empty;
        if (ParentScenesManager.getInstance().hasKeyScene())
        {
            tempKey = ParentScenesManager.getInstance().getKeyScene();
        }
        ParentScenesManager.getInstance().backToKeyScene();
        string toScene = tempKey != string.Empty ? tempKey : ParentScenesManager.getInstance().getTopScene();
        if (ParentScenesManager.getInstance().topSceneList.Contains(toScene) && ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(toScene);
        }
    }

    void userLoginReturn(string strEvent, string args)
    {
        // Stores the credentials from the last loginDown into ParentUser when event "5" arrives.
        ParentUser.getInstance().Name = userNameInput;
        ParentUser.getInstance().Pwd = userPwdInput;
    }

    public void openUpdateURL()
    {
        Application.OpenURL(ParentApp.getInstance().updateUrl);

    }

    public void cancelUpdate()
    {
        tokenLogin();
    }

    /// <summary>
    /// Token login runs only when a local token exists. Otherwise nothing happens and the login
    /// screen stays.
    /// </summary>
    private static void tokenLogin()
    {
        if (ParentUser.getInstance().LocalToken != null)
        {
            NetTest.userTokenLogin();
        }
    }

    ////如果是强制升级，弹出框，click直接openurl，没有cancel，
    //如果不是强制升级，弹出提示框，点击升级openurl，点击取消，直接登录
    void clientUpdateReturn(string strEvent, string args)
    {
        // Type 1 offers upgrade or cancel, and cancel goes on to token login. Type 2 shows one
        // button that only opens the update URL. Any other value goes straight to token login.
        if (ParentApp.getInstance().updateType == 1)
        {
            UIParentComfirm.instance.ShowComfirm("客户端有新版本，建议升级", openUpdateURL, cancelUpdate);
        }
        else if (ParentApp.getInstance().updateType == 2)
        {
            UIParentComfirm.instance.ShowTipsBtn("客户端有新版本，请升级安装", openUpdateURL);
        }
        else
        {
            tokenLogin();
        }
    }
}
