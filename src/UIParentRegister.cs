/*
 * Runs the registration screen. It checks the phone number, verification code and password, then
 * sends the SMS or registration request through NetTest. It reacts to server events "3", "6" and
 * "10001", registered in Start and removed in OnDestroy. The SMS countdown lives in static fields,
 * so reopening the screen within 60 seconds restores it. Update hands that countdown to
 * UIParentLoginManager.ShowSecond every frame.
 */
using UnityEngine;

public class UIParentRegister : MonoBehaviour
{
    public UIInput iptUserName;
    public UIInput iptUserPwd;
    public UIInput iptUserCheckCode;
    private string userNameInput;
    private string userPwdInput;

    public UISprite secondShowLabel;

    public UISprite sendMessageSprite;

    /// <summary>
    /// These are static so they outlive the screen: isShowSecondLabel marks a running countdown and
    /// time1 is its RealTime start.
    /// </summary>
    public static bool isShowSecondLabel = false;
    public static float second;
    public static float time1;

    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "注册", true, null, null);

        UmengAnalysis.instance.pageEnter("parentRegister");

        ParentEventManager.Instance.AddEvent("3", userInfoReturn);
        ParentEventManager.Instance.AddEvent("6", userSmsReturn);
        //手机号已被注册时应当提示用户，让用户去登陆页面
        ParentEventManager.Instance.AddEvent("10001", errorUserExist);

        UIParentLoginManager.getInstance().ShowPhoneNumber(iptUserName);

        //获取验证码倒计时
        if (isShowSecondLabel == true && (RealTime.time - time1 > 0) && (RealTime.time - time1 < 60))
        {
            secondShowLabel.gameObject.SetActive(true);
            sendMessageSprite.gameObject.SetActive(false);
        }



    }

    void OnDestroy()
    {
        UmengAnalysis.instance.pageExit("parentRegister");

        ParentEventManager.Instance.RemoveEvent("3", userInfoReturn);
        ParentEventManager.Instance.RemoveEvent("6", userSmsReturn);
        ParentEventManager.Instance.RemoveEvent("10001", errorUserExist);

    }

    // Update is called once per frame
    void Update()
    {
        // isShowSecondLabel goes by ref so ShowSecond can clear it after 60 seconds. second goes
        // by value, so the countdown value stays inside ShowSecond.
        UIParentLoginManager.getInstance().ShowSecond(secondShowLabel, sendMessageSprite, second, time1, ref isShowSecondLabel);
        
    }


    public void registerDown()
    {
        // The phone number is trimmed but the password is used as typed, so surrounding spaces
        // count toward the password check.
        userNameInput = iptUserName.value.Trim();
        userPwdInput = iptUserPwd.value;

        if (!CommonUtil.IsTelephone(userNameInput))
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
            return;
        }
        // The code is only checked for being non-empty; the server decides whether it is correct.
        if (iptUserCheckCode.value.Length <= 0)
        {
            UIParentComfirm.instance.ShowTips("请输入验证码");
            return;
        }
        if (!CommonUtil.IsPwdRight(userPwdInput))
        {
            UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于12位，字母和数字");
            return;
        }

        NetTest.userRegist(userNameInput, userPwdInput, iptUserCheckCode.value);
        // Set as soon as the request is sent, before any reply arrives.
        UIParentBabyInfro.type = 1;
    }

    public void returnDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

    public void checkCodeDown()
    {
        userNameInput = iptUserName.value.Trim();
        if (!CommonUtil.IsTelephone(userNameInput))
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
            return;
        }

        NetTest.userSmsSend(userNameInput);
        // The countdown starts right after the send call, whatever the server replies.
        SecondShowLabelControl();
    }

    void userInfoReturn(string strEvent, string args)
    {
        // Saves the credentials captured at the last registerDown. A guide value of 0 leads to the
        // child-info setup; any other value goes straight to the child page.
        ParentUser.getInstance().Name = userNameInput;
        ParentUser.getInstance().Pwd = userPwdInput;

        if (ParentUser.getInstance().guide == 0)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);

        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ChildPage);
        }
    }
    // 手机号已被注册时应当提示用户，让用户去登陆页面
    void errorUserExist(string strEvent, string args)
    {
        // Shows the server's args text as the message; "好的" leads to the login scene.
        UIParentComfirm.instance.ShowComfirm(args, gotoLogin, null, "好的", "取消");
    }

    void gotoLogin()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

    void userSmsReturn(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTips("验证码马上发送到您手机，请查收");

    }


    /// <summary>
    /// Swaps the send button for the countdown label and stamps the start time that Update and
    /// Start measure from.
    /// </summary>
    public void SecondShowLabelControl()
    {
        secondShowLabel.gameObject.SetActive(true);
        sendMessageSprite.gameObject.SetActive(false);
        isShowSecondLabel = true;
        time1 = RealTime.time;
    }

}
