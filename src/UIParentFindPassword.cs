/*
 * Handles the password-reset screen. registerDown checks the phone number, new password and code,
 * then sends NetTest.UerFindPasswordRequest, and checkCodeDown sends the SMS request and starts
 * the resend countdown. The countdown state sits in static fields, so it outlives this component:
 * Start restores the countdown view if the last send was under 60 seconds ago, and Update hands
 * the state to UIParentLoginManager.ShowSecond every frame. Server replies arrive as
 * ParentEventManager events, which are registered only between OnEnable and OnDisable. On success,
 * the stored name and password are used to log in.
 */
using UnityEngine;

public class UIParentFindPassword : MonoBehaviour
{
    public UIInput iptUserName;
    public UIInput iptUserPwd;
    public UIInput iptUserCheckCode;

    private string userNameInput;
    private string userPwdInput;

    public UISprite secondShowLabel;
    public UISprite sendMessageSprite;

    /// <summary>
    /// Static so that closing and reopening the screen keeps the countdown. SecondShowLabelControl
    /// sets the flag, and ShowSecond may change it through ref.
    /// </summary>
    public static bool isShowSecondLabel = false;
    public static float second = 0f;
    /// <summary>
    /// Holds the RealTime.time of the last code send, written by SecondShowLabelControl.
    /// </summary>
    public static float time1 = 0f;

	// Use this for initialization
	void Start ()
	{                   
	    UIParentHeader.getInstance().setHeader(1, "找回密码", true);
        ////如果显示倒计时并且距上次发送不到60秒
        if (isShowSecondLabel && (RealTime.time - time1 > 0 && RealTime.time - time1 < 60))
	    {
            secondShowLabel.gameObject.SetActive(true);
            sendMessageSprite.gameObject.SetActive(false);
	    }
	}
	
	// Update is called once per frame
    void Update()
    {

        UIParentLoginManager.getInstance().ShowSecond(secondShowLabel, sendMessageSprite, second, time1, ref isShowSecondLabel);
    }

    void OnEnable()
    {
        Debug.Log("regist OnEnable");
        UmengAnalysis.instance.pageEnter("parentRegister");

        // Each AddEvent here has a matching RemoveEvent with the same delegate in OnDisable, so a
        // hidden screen does not react to these events.
        ParentEventManager.Instance.AddEvent("3", userInfoReturn);
        ParentEventManager.Instance.AddEvent("6", userSmsReturn);
        ParentEventManager.Instance.AddEvent("10001", errorUserExist);
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.SUCCESS_PASSWD, FinPwsSuccess);

        ////显示号码
        UIParentLoginManager.getInstance().ShowPhoneNumber(this.iptUserName);

    }

    void OnDisable()
    {
        Debug.Log("regist OnDisable");
        UmengAnalysis.instance.pageExit("parentRegister");
        ParentEventManager.Instance.RemoveEvent("3", userInfoReturn);
        ParentEventManager.Instance.RemoveEvent("6", userSmsReturn);
        ParentEventManager.Instance.RemoveEvent("10001", errorUserExist);
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.SUCCESS_PASSWD, FinPwsSuccess);

    }

    public void registerDown()
    {
        // The checks run in order: phone, then password, then code. The first failure shows one
        // tip and returns, so the request is sent only when all three pass.
        userNameInput = iptUserName.value.Trim();
        userPwdInput = iptUserPwd.value;
        if (!CommonUtil.IsTelephone(userNameInput))
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
            return;
        }
        else if (!CommonUtil.IsPwdRight(userPwdInput))
        {
            UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于12位，字母和数字");
            return;
        }
        else if (iptUserCheckCode.value.Length <= 0)
        {
            UIParentComfirm.instance.ShowTips("请输入验证码");
            return;
        }
        NetTest.UerFindPasswordRequest(iptUserName.value.Trim(), iptUserPwd.value, iptUserCheckCode.value);
    }

    public void checkCodeDown()
    {
        userNameInput = iptUserName.value.Trim();
        if (!CommonUtil.IsTelephone(userNameInput))
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
            return;
        }

        // The countdown starts as soon as the request is sent, without waiting for the event "6"
        // reply.
        NetTest.userSmsSend(userNameInput);

        SecondShowLabelControl();

    }

    void userInfoReturn(string strEvent, string args)
    {
        // The values saved here are the last ones registerDown stored. The next scene depends on
        // ParentUser.guide: 0 goes to the start-info scene, and any other value goes to the first
        // page.
        ParentUser.getInstance().Name = userNameInput;
        ParentUser.getInstance().Pwd = userPwdInput;

        if (ParentUser.getInstance().guide == 0)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
        }
    }

    void errorUserExist(string strEvent, string args)
    {

        //弹出确认，提示是否转到登录页进行
        UIParentComfirm.instance.ShowComfirm(args, gotoLogin, null);

    }

    private void gotoLogin()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

    void userSmsReturn(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTips("验证码马上发送到您手机，请查收");

    }




    /// <summary>
    /// Sets the state that Start and Update read for the countdown, with time1 as its starting
    /// point.
    /// </summary>
    public void SecondShowLabelControl()
    {
        secondShowLabel.gameObject.SetActive(true);
        sendMessageSprite.gameObject.SetActive(false);
        isShowSecondLabel = true;
        time1 = RealTime.time;
    }

    public void FinPwsSuccess(string strEvent, string args)
    {
        ParentUser.getInstance().Name = userNameInput;
        ParentUser.getInstance().Pwd = userPwdInput;
        // Logs in with the credentials just saved into ParentUser, taken from the last
        // registerDown call.
        NetTest.userLogin(ParentUser.getInstance().Name, ParentUser.getInstance().Pwd);
    }
}
