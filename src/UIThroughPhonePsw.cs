/*
 * Runs password recovery by SMS: Start masks the user's phone number, requests a code and starts a
 * 60-second resend countdown, and OverButton checks the code and new password before sending the
 * reset request. The countdown lives in static fields, so its start time and running flag outlive
 * this screen; Update redraws it each frame through ShowSecond. When the SUCCESS_PASSWD event
 * arrives, subscribed only while enabled, the new password is stored and the settings scene opens.
 */
using UnityEngine;

public class UIThroughPhonePsw : MonoBehaviour
{
    public UILabel phoneNumberShowLabel;//手机号

    string phoneNumber;//手机号字符串

    public UISprite secondShowLabel;//秒数显示图片

    public UISprite sendMessageSprite;//发送验证码的图片

    public static float second;//秒数

    public static float time1;//时间

    public UIInput inputMessage;//验证码

    string inputMessageString;//验证码字符串

    public UIInput passwordInput;//密码输入框

    string newInputPsw;//新的密码

    public static bool isShowSecondLabel = false;//是否显示SecondLabel图片

    void Start()
    {
        phoneNumber = ParentUser.getInstance().Name;//打开密码找回界面拿到手机号
        // The name needs at least 11 characters: for an 11-digit number the first three and last
        // two stay visible and the six in between become asterisks.
        string s = phoneNumber.Substring(0, 3);//前三位
        string s1 = phoneNumber.Substring(3, 6);//中间六位
        string s2 = phoneNumber.Substring(9, 2);//最后两位
        //拿到字符串长度
        int length = s1.Length;
        //清空字符串
        s1 = string.Empty;
        for (int i = 0; i < length; i++)
        {
            s1 += "*";
        }
        phoneNumberShowLabel.text = s + s1 + s2;

        checkCodeDown();//发送验证码

        UIParentHeader.getInstance().setHeader(1, "通过手机号码", true, null, null);


        //判断是否直接进入此界面
        if (isShowSecondLabel == true && RealTime.time - second > 0 && RealTime.time - second < 60)
        {
            secondShowLabel.gameObject.SetActive(true);
            sendMessageSprite.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.SUCCESS_PASSWD, TransformToSetPage);
    }

    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.SUCCESS_PASSWD, TransformToSetPage);
    }

    void Update()
    {
        ShowSecond(secondShowLabel, sendMessageSprite, second, time1, ref isShowSecondLabel);


    }
    /// <summary>
    /// 验证码按钮处理请求验证码
    /// </summary>
    public void checkCodeDown()
    {

        NetTest.userSmsSend(phoneNumber);
        SecondShowLabelControl();//执行一次倒计时功能
    }
    /// <summary>
    ///  倒计时结束换图片显示
    /// </summary>
    /// <param name="go"></param>
    /// <param name="go1"></param>
    /// <param name="second"></param>
    /// <param name="time"></param>
    public void ShowSecond(UISprite go, UISprite go1, float second, float time, ref bool bool1)
    {
        if (bool1 == true)
        {
            // Elapsed whole seconds since time1; with time1 10.0 and Time.time 25.7 this is 15, so
            // the label reads 45s. The second argument is only a local here and the static field
            // is not written.
            second = (int)(Time.time - time);//倒计时的秒数
            if (second < 60)
            {
                go.transform.GetChild(0).GetComponent<UILabel>().text = ((60 - second)) + "s";
            }
            else
            {
                // Through ref this clears the static flag, so Update stops redrawing and the send
                // image returns until checkCodeDown starts a new countdown.
                bool1 = false;//倒计时结束后关闭控制
                go.gameObject.SetActive(false);
                go1.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    ///  跳转到第二个图片
    /// </summary>
    public void SecondShowLabelControl()
    {
        secondShowLabel.gameObject.SetActive(true);//数字倒计时display
        sendMessageSprite.gameObject.SetActive(false);//发动验证码图片
        isShowSecondLabel = true;
        time1 = Time.time;//记录倒计时开始时间
    }

    /// <summary>
    /// 判断输入验证码
    /// </summary>
    public void OverButton()
    {
        inputMessageString = inputMessage.value;
        newInputPsw = passwordInput.value;
        // Checks run in order and stop at the first failure: empty code, password rejected by
        // CommonUtil.IsPwdRight, then password equal to the stored one.
        if (inputMessageString.Length <= 0)
        {

            UIParentComfirm.instance.ShowTips("请输入验证码", null);
            return;
        }
        else
        {
            if (CommonUtil.IsPwdRight(newInputPsw) == false)
            {
                UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于12位，字母和数字", null);
                return;
            }
            if (newInputPsw == ParentUser.getInstance().Pwd)
            {
                UIParentComfirm.instance.ShowTips("新密码与原密码重复，请设置不一样的新密码", null);
                return;
            }
            NetTest.UerFindPasswordRequest(phoneNumber, newInputPsw, inputMessageString);
        }
    }
    public void TransformToSetPage(string strEvent, string args)
    {
        // newInputPsw holds the value from the last OverButton call; the current scene is popped
        // before the settings scene opens.
        ParentUser.getInstance().Pwd = newInputPsw;
        UIParentComfirm.instance.ShowTips("修改成功", null);
        ParentScenesManager.getInstance().popScene();
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_infroSet);
    }
}
