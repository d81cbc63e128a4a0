/*
 * Checks a change-password form against the stored login password and submits it. CompelteButton
 * copies the three inputs into fields and runs its checks in a fixed order. It stops at the first
 * failure and shows a tip. Only when every check passes does it call NetTest.userPwdUpdate. The
 * "10" event is listened for only while the component is enabled; it runs GotoSetPage, which saves
 * the new password locally and switches scenes.
 */
using UnityEngine;

public class ParentUseOriginChangePsw : MonoBehaviour
{
    /// <summary>
    /// 原密码输入框
    /// </summary>
    public UIInput originInput;

    /// <summary>
    /// 新密码输入框
    /// </summary>
    public UIInput newInput;


    /// <summary>
    /// 新密码再次输入框
    /// </summary>
    public UIInput sureNewInput;


    /// <summary>
    /// These are refreshed on each submit; newInputPsw is kept so GotoSetPage can store it once
    /// event "10" arrives.
    /// </summary>
    private string originInputPsw;
    private string newInputPsw;
    private string sureNewInputPsw;

    /// <summary>
    /// 确认密码变更按钮
    /// </summary>
    public GameObject compeleteButton;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(compeleteButton).onClick = CompelteButton;
        //头部
        UIParentHeader.getInstance().setHeader(1,"通过原登录密码",true,null,null);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so GotoSetPage is attached only while this page is
        // enabled.
        ParentEventManager.Instance.AddEvent("10", GotoSetPage);
    }

    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent("10", GotoSetPage);
    }

    public void CompelteButton(GameObject go)
    {
        print(ParentUser.getInstance().Name);
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTips("手机没有联网，请设置.", null);
            return;
        }

        originInputPsw = originInput.value;
        newInputPsw = newInput.value;
        sureNewInputPsw = sureNewInput.value;

        
        // The original password is rejected if it fails the format check or differs from the
        // password held in ParentUser.
        if (!CommonUtil.IsPwdRight(originInputPsw) || ParentUser.getInstance().Pwd != originInputPsw)
        {
            UIParentComfirm.instance.ShowTips("原登录密码输入不正确", null);
            return;
        }
        if (!CommonUtil.IsPwdRight(newInputPsw))
        {

            Debug.Log("_________________________");
            
            UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于12位，字母和数字", null);
            return;
        }
        else if (newInputPsw == ParentUser.getInstance().Pwd)
        {
            UIParentComfirm.instance.ShowTips("新密码与原密码重复，请设置不一样的新密码", null);
            return;
        }

        if (sureNewInputPsw==null)
        {
            UIParentComfirm.instance.ShowTips("新密码要再确认一次哦~", null);
            return;
        }
        else if (newInputPsw != sureNewInputPsw)
        {
            UIParentComfirm.instance.ShowTips("再次输入的新密码与设置的新密码不一致哦~", null);
            return;
        }
        
        // Success is reported back through event "10", which GotoSetPage handles.
        NetTest.userPwdUpdate(originInputPsw, newInputPsw);

    }

    public void GotoSetPage(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTips("密码修改成功",null);
        // The local copy changes only after the success event, using the value captured on the
        // last submit.
        ParentUser.getInstance().Pwd = newInputPsw;
        ParentScenesManager.getInstance().popScene();
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_infroSet);
    }
}
