/*
 * Settings page that shows the user's masked Name. It offers password change, about, cache
 * clearing and logout, and the logout handler is wired to exitButton in Start.
 */
using UnityEngine;

public class UIParentInfroSet : MonoBehaviour 
{
    
    public GameObject aboutOurButton;
    
    public GameObject exitButton;
    public static UIParentInfroSet instance;
    private int currentPageNumber;
    public UILabel phoneNumberShowLabel;

	void Start ()
	{
        instance = this;
        // Keeps characters 0–2 and 9–10 and puts six asterisks between them, so an 11-character
        // "ABCDEFGHIJK" shows as "ABC******JK".
        string headThree=ParentUser.getInstance().Name.Substring(0,3);
        string midle=ParentUser.getInstance().Name.Substring(3,6);
        string end=ParentUser.getInstance().Name.Substring(9,2);
        int lengthMidle = midle.Length;
        midle = string.Empty;
        for (int i = 0; i < lengthMidle; i++)
        {
            midle = midle + "*";
        }

        phoneNumberShowLabel.text = headThree + midle + end;
        UIEventListener.Get(exitButton).onClick = exitLoginDown;
        UIParentHeader.getInstance().setHeader(1, "设置", true, null, null);
    }
    void Update ()
	{
        
    }
    public void GotoSelectChangePassword()
	{
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UpdatePsw);
        UIParentLoading.instance.show();
    }
    public void ClearCache()
	{
	    
        // Caching.CleanCache clears Unity's asset bundle cache, not the image files written under
        // ImageCache.
        Caching.CleanCache();
		Debug.Log(12312321);
	}
    public void AboutButton()
	{
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_AboutSolriVio);
        UIParentLoading.instance.show();
    }

    public void exitLoginDown(GameObject go)
    {
	    // When not logged in, shows a tip whose button goes to login instead.
	    if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
	    {
		    UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", gotoLogin, "好的",-1);
		    return;
	    }
        
        UmengAnalysis.instance.userLogout();
        ParentUser.getInstance().deleteLocalToken();

		string token=ParentUser.getInstance().LocalToken;
	    print("loginout token cleared:" + string.IsNullOrEmpty(token));
		
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;

        // Resets the scene stack to the first page, then opens login, and drops the cached
        // BeforeSixQualityCourse.
        ParentScenesManager.getInstance().clear();
        ParentScenesManager.getInstance().pushScene(ParentScenesManager.Scene_FirstPage);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
        ParentCourseManage.GetInstance().BeforeSixQualityCourse = null;
    }

    /// <summary>
    /// Clears the token and login state, then opens login.
    /// </summary>
    public void gotoLogin()
    {
        ParentUser.getInstance().deleteLocalToken();
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.NotLogin;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }
}
