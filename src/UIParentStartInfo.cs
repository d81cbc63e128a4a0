/*
 * Collects the child's sex, age group and sub-age across five panels. Only one panel is visible
 * after gotoPanel. The caller sets the static pageMode, panelName and oriScene before load.
 * GetInfo walks sex, then age group, then the matching sub-age panel, and sends all three values
 * in one update. Its "3" reply leads to the start test. ModifyInfo opens at panelName and handles
 * a single choice. With bAlone it returns to oriScene at once. Otherwise it sends only the changed
 * fields and returns on the "3" reply.
 */
using UnityEngine;

public class UIParentStartInfo : MonoBehaviour
{
    public GameObject PanelChildSex;
    public GameObject PanelChildAge;
    public GameObject PanelChildAgeSub1;
    public GameObject PanelChildAgeSub2;
	public GameObject PanelChildAgeSub3;


    /// <summary>
    /// The values only select which panel gotoPanel shows. panelName defaults to ChildAge for
    /// modify mode.
    /// </summary>
    public enum PanelName
    {
        ChildSex = 1,
        ChildAge = 2,
        ChildAgeSub1 = 3,
        ChildAgeSub2 = 4,
        ChildAgeSub3 = 5,

    }
    public static PanelName panelName = PanelName.ChildAge;
    
    // Use this for initialization
    void Start()
    {
        PanelChildSex.SetActive(true);
        PanelChildAge.SetActive(true);
        PanelChildAgeSub1.SetActive(true);
        PanelChildAgeSub2.SetActive(true);
		PanelChildAgeSub2.SetActive(true);

        UIEventListener.Get(PanelChildSex.transform.FindChild("ButtonSexBoy").gameObject).onClick = SexSelected;
        UIEventListener.Get(PanelChildSex.transform.FindChild("ButtonSexGirl").gameObject).onClick = SexSelected;

        // Expects children named "ButtonAge1" upward: 3 age buttons, then 4, 6 and 3 sub-age
        // buttons. If a child is missing, FindChild returns null and .gameObject throws.
        for (int i = 1; i <= 3; i++)
        {
            UIEventListener.Get(PanelChildAge.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSelected;

        }
        for (int i = 1; i <= 4; i++)
        {
            UIEventListener.Get(PanelChildAgeSub1.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected;
        }

		for (int i = 1; i <= 6; i++)
		{
			UIEventListener.Get(PanelChildAgeSub2.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected;
		}

		for (int i = 1; i <= 3; i++)
		{
			UIEventListener.Get(PanelChildAgeSub3.transform.FindChild("ButtonAge" + i).gameObject).onClick = AgeSubSelected;
		}


		// A first-time setup always begins with sex, whatever panelName holds.
		if (pageMode == PageMode.GetInfo)
		{
			gotoPanel(PanelName.ChildSex);
		}
		else
		{
			gotoPanel(panelName);
		}

        // Registered here and removed in OnDisable, so the reply is only handled while this screen
        // is enabled.
        ParentEventManager.Instance.AddEvent("3", userInfoReturn);
    }


    void Update()
    {

    }

    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent("3", userInfoReturn);
    }

    public void SexSelected(GameObject go)
    {

        // Any button whose name does not end in "Boy" stores 0.
        if (go.name.EndsWith("Boy"))
        {
            ParentUser.getInstance().Sex = 1;
        }
        else
        {
            ParentUser.getInstance().Sex = 0;
        }

        if (pageMode == PageMode.GetInfo)
        {
            gotoPanel(PanelName.ChildAge);

        }
        else
        {

            if (ParentAppConfig.bAlone)
            {
                ParentScenesManager.getInstance().gotoScene(oriScene);
            }
            else
            {
                // Without bAlone the sex is sent, and the "3" reply returns to oriScene.
                DictionaryList<string, string> p = new DictionaryList<string, string>();
                p.Add("sex", "" + ParentUser.getInstance().Sex);
                NetTest.userInfoUpdate(p);
            }
        }

    }

    public void AgeSelected(GameObject go)
    {
        Debug.Log(go.name);
        // Stores the trailing digit minus one, so "ButtonAge2" gives age1 = 1.
        ParentUser.getInstance().age1 = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        Debug.Log("Age1:" + ParentUser.getInstance().age1);
        // Each age group opens its own sub-age panel: 1 opens Sub1, 2 opens Sub2 and 3 opens Sub3.
        if (go.name == "ButtonAge1")
        {
            gotoPanel(PanelName.ChildAgeSub1);
        }
        else if (go.name == "ButtonAge2")
        {
            gotoPanel(PanelName.ChildAgeSub2);
            Debug.Log("222222222222222");
        }
        else if (go.name == "ButtonAge3")
        {
            gotoPanel(PanelName.ChildAgeSub3);
            Debug.Log("33333333333333333333333");
        }
    }


    public void AgeSubSelected(GameObject go)
    {
        // Zero-based as well: "ButtonAge6" on the second sub panel gives age2 = 5.
        ParentUser.getInstance().age2 = int.Parse(go.name.Substring(go.name.Length - 1)) - 1;
        Debug.Log("Age2:" + ParentUser.getInstance().age2);
        if (pageMode == PageMode.GetInfo)
        {
            // First-time setup sends sex, age1 and age2 together; the "3" reply then opens the
            // start test.
            DictionaryList<string, string> p = new DictionaryList<string, string>();
            p.Add("sex", "" + ParentUser.getInstance().Sex);
            p.Add("agetype1", "" + ParentUser.getInstance().age1);
            p.Add("agetype2", "" + ParentUser.getInstance().age2);
            NetTest.userInfoUpdate(p);

        }
        else
        {
            if (ParentAppConfig.bAlone)
            {
                ParentScenesManager.getInstance().gotoScene(oriScene);
            }
            else
            {
                // In modify mode only the two age fields are sent, not sex.
                DictionaryList<string, string> p = new DictionaryList<string, string>();

                p.Add("agetype1", "" + ParentUser.getInstance().age1);
                p.Add("agetype2", "" + ParentUser.getInstance().age2);
                NetTest.userInfoUpdate(p);
            }
        }

    }


    public enum PageMode
    {
        GetInfo,//未曾设置孩子信息
        ModifyInfo,//修改孩子信息
    }
    public static PageMode pageMode;


    public static string oriScene;


    /// <summary>
    /// The parameter hides the static panelName field. Each panel is shown only when it matches, so
    /// a value outside the enum hides all five.
    /// </summary>
    public void gotoPanel(PanelName panelName)
    {
        PanelChildSex.SetActive(panelName == PanelName.ChildSex);
        PanelChildAge.SetActive(panelName == PanelName.ChildAge);
        PanelChildAgeSub1.SetActive(panelName == PanelName.ChildAgeSub1);
        PanelChildAgeSub2.SetActive(panelName == PanelName.ChildAgeSub2);
        PanelChildAgeSub3.SetActive(panelName == PanelName.ChildAgeSub3);
        Debug.Log("gotoPanel:" + panelName);
    }


    /// <summary>
    /// A mode other than GetInfo or ModifyInfo does nothing here.
    /// </summary>
    void userInfoReturn(string strEvent, string args)
    {
        if (pageMode == PageMode.GetInfo)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartTest);
        }
        else if (pageMode == PageMode.ModifyInfo)
        {
            ParentScenesManager.getInstance().gotoScene(oriScene);
        }
    }
}
