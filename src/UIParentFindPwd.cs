/*
 * Asks for a phone number and, if CommonUtil.IsTelephone accepts the trimmed value, sends
 * NetTest.userPwdFind. The reply, event "11", is handled only while this object is enabled and
 * shows a confirmation tip.
 */
using UnityEngine;

public class UIParentFindPwd : MonoBehaviour
{
    public UIInput iptUserName;

	// Use this for initialization	
	void OnEnable ()
	{
        UmengAnalysis.instance.pageEnter("parentFindPwd");
        ParentEventManager.Instance.AddEvent("11", userPwdFindReturn);
	}
	
	// Update is called once per frame
    void Update()
    {
      
    }
	void OnDisable ()
	{
	    UmengAnalysis.instance.pageExit("parentFindPwd");
	    ParentEventManager.Instance.RemoveEvent("11",userPwdFindReturn);
	}

    ///找密码点击
	public void findDown()
	{
        print(iptUserName.value);
        if (!CommonUtil.IsTelephone(iptUserName.value.Trim()))
        {
            UIParentComfirm.instance.ShowTips("请输入正确的手机号码");
            return;
        }
        NetTest.userPwdFind(iptUserName.value.Trim());

	}

    void userPwdFindReturn(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTips("密码将会短信发送到您的手机，请查收");
    }
}
