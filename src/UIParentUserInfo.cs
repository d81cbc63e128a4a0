/*
 * Profile screen for the signed-in parent: shows avatar, nickname, age and sex from the ParentUser
 * singleton and lets the user change them. Avatar, nickname and password are edited in pop-up
 * panels on this screen, while age and sex open the start-info scene in modify mode. Every edit
 * first checks the login status; if the user is not logged in, a tip offers a route to the login
 * scene. Changes are stored locally, then sent through NetTest. Server replies arrive as manager
 * events "3" and "10", which are registered in Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIParentUserInfo : MonoBehaviour
{
    public GameObject goUserProfilePanel;
    public GameObject goNickNamePanel;
    public GameObject goPwdPanel;

    public UISprite sptUserProfile;
    public UILabel lblNickName;
    public UILabel lblAge;
    public UILabel lblSex;
    public UILabel lblPwd;

    // Use this for initialization
    void Start()
    {
        refreshUI();
        UIEventListener.Get(sptUserProfile.gameObject).onClick = userProfileDown;

        UIEventListener.Get(goUserProfilePanel.transform.Find("SptBg").gameObject).onClick = exitPanel;
        // Avatar buttons are looked up as children named "userProfile1" up to one less than the
        // profile-name count, so index 0 gets no button, and a missing child makes Find return
        // null and throws here.
        for (int i = 1; i < ParentHallData.ParentProfileName.Length; i++)
        {
            GameObject tmpGo = goUserProfilePanel.transform.Find("userProfile" + i).gameObject;
            UIEventListener.Get(tmpGo).onClick = userProfileChangeDown;
        }
        // Each panel is wired while active and only then hidden, so its children can still be
        // found by name.
        goUserProfilePanel.SetActive(false);


        UIEventListener.Get(lblNickName.gameObject).onClick = userNickNameDown;
        UIEventListener.Get(goNickNamePanel.transform.Find("SptBg").gameObject).onClick = exitPanel;
        UIEventListener.Get(goNickNamePanel.transform.Find("BtnDown").gameObject).onClick = userNickNameChangeDown;
        goNickNamePanel.SetActive(false);
        UIEventListener.Get(lblAge.gameObject).onClick = userAgeDown;
        UIEventListener.Get(lblSex.gameObject).onClick = userSexDown;

        UIEventListener.Get(lblPwd.gameObject).onClick = userPwdDown;
        UIEventListener.Get(goPwdPanel.transform.Find("SptBg").gameObject).onClick = exitPanel;
        UIEventListener.Get(goPwdPanel.transform.Find("BtnDown").gameObject).onClick = userPwdChangeDown;
        goPwdPanel.SetActive(false);

        UIEventListener.Get(transform.FindChild("infoContent/BtnExit").gameObject).onClick = exitLoginDown;
        // Event "3" carries updated user info and "10" is the reply to a password change.
        ParentEventManager.Instance.AddEvent("3", usertInfoReturn);
        ParentEventManager.Instance.AddEvent("10", userPwdUpdateReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Debug.Log("destroy");

        ParentEventManager.Instance.RemoveEvent("3", usertInfoReturn);
        ParentEventManager.Instance.RemoveEvent("10", userPwdUpdateReturn);
    }

    public void refreshUI()
    {
        // The avatar sprite name comes straight from the user's profile string, so it must exist
        // in the atlas.
        sptUserProfile.spriteName = ParentUser.getInstance().ProfileStr;
        lblNickName.text = UIUtil.LabelTextBold(ParentUser.getInstance().nickName);
        lblAge.text = UIUtil.LabelTextBold(ParentUser.getInstance().Age2Str);
        lblSex.text = UIUtil.LabelTextBold(ParentUser.getInstance().SexStr);
    }

    public void userProfileDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }
        goUserProfilePanel.SetActive(true);
    }

    public void userNickNameDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }
        goNickNamePanel.SetActive(true);
    }

    public void userAgeDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }
        UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;
        UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildAge;
        UIParentStartInfo.oriScene = Application.loadedLevelName;
        // Storing the current scene name lets the start-info page come back here after the edit.
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
    }

    public void userSexDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }

        UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;
        UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildSex;
        UIParentStartInfo.oriScene = Application.loadedLevelName;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
    }

    public void userPwdDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }
        goPwdPanel.SetActive(true);
    }

    public void userProfileChangeDown(GameObject go)
    {
        // The avatar ID is only the last character of the button name, so "userProfile3" gives 3,
        // and only IDs 0 to 9 can be expressed.
        int profileID = int.Parse(go.name.Substring(go.name.Length - 1));
        ParentUser.getInstance().profileID = profileID;
        // The local user is updated and shown before the request is sent; the reply does not gate
        // the change.
        refreshUI();
        goUserProfilePanel.SetActive(false);

        DictionaryList<string, string> keyValue = new DictionaryList<string, string>();
        keyValue.Add("userpic", "" + profileID);
        NetTest.userInfoUpdate(keyValue);
    }

    public void userNickNameChangeDown(GameObject go)
    {
        string newName = goNickNamePanel.transform.Find("IptNickName").GetComponent<UIInput>().value;
		int length =  CommonUtil.GetLength(newName);
		// With CJK characters counted as 2, "小明ab" gives 6 and passes, while "小明" gives 4 and is
		// refused.
		if (length < 6 || length > 20) {
            UIParentComfirm.instance.ShowTips("用户昵称请保持6-20位，中文字符算2位");
			return;
		}
        ParentUser.getInstance().nickName = goNickNamePanel.transform.Find("IptNickName").GetComponent<UIInput>().value;
        goNickNamePanel.SetActive(false);
        refreshUI();

        DictionaryList<string, string> keyValue = new DictionaryList<string, string>();
        keyValue.Add("username", newName.Trim());
        NetTest.userInfoUpdate(keyValue);
    }

    public void userPwdChangeDown(GameObject go)
    {
        string pwd0 = goPwdPanel.transform.Find("IptPwd").GetComponent<UIInput>().value;
        string pwd1 = goPwdPanel.transform.Find("IptPwdAgain").GetComponent<UIInput>().value;
        // The format is checked before the two entries are compared, so a malformed password gets
        // the format tip even when the entries differ.
        if (!CommonUtil.IsPwdRight(pwd0))
        {
            UIParentComfirm.instance.ShowTips("密码长度需要大于6位，且小于12位，字母和数字");
            return;
        }
        if (pwd0 != pwd1)
        {
            UIParentComfirm.instance.ShowTips("两次输入的密码不一样，请确认");
            return;
        }
        goPwdPanel.SetActive(false);
        // In stand-alone mode no request is sent, and because the stored password is only replaced
        // in the server reply handler, it stays unchanged.
        if (!ParentAppConfig.bAlone)
        {
            NetTest.userPwdUpdate(ParentUser.getInstance().Pwd, pwd0);
        }
    }

    public void exitLoginDown(GameObject go)
    {
        if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
        {
            UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin);
            return;
        }
		
		// Logging out reports to analytics, drops the saved token and marks the user as not logged
		// in before switching to the login scene.
		UmengAnalysis.instance.userLogout();
        ParentUser.getInstance().deleteLocalToken();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

    public void exitPanel(GameObject go)
    {
        // The handler is bound to each panel's "SptBg" child, so hiding that child's parent closes
        // the whole panel.
        go.transform.parent.gameObject.SetActive(false);
    }

    private void usertInfoReturn(string strEvent, string args)
    {
        refreshUI();
    }

    private void userPwdUpdateReturn(string strEvent, string args)
    {
        // The new password is read back from the input field, which still holds it because the
        // panel was only hidden, not cleared.
        ParentUser.getInstance().Pwd = goPwdPanel.transform.Find("IptPwd").GetComponent<UIInput>().value;
        UIParentComfirm.instance.ShowTips("密码修改成功");
    }

    public void gotoLogin()
    {
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

}
