/*
 * Member information page. Start sets the header, requests user info through NetTest.userInfoGet
 * and listens for event "3", whose handler fills the labels from ParentUser. The edit buttons jump
 * to the child or parent page and set that page's static type to 2.
 */
using UnityEngine;

public class UIParentVipInfo : MonoBehaviour {

    public UILabel lb_BabyNickName;//宝宝昵称
    public UILabel lb_BabyBorth;
    public UILabel lb_BabySex;

    public UILabel lb_MyIdentity;
    public UILabel lb_MyNickName;

	// Use this for initialization
    public void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "会员信息", true, 
            null,
            null);

        NetTest.userInfoGet();
        ParentEventManager.Instance.AddEvent("3", GetInfro);
    }

    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("3", GetInfro);
    }
    private void RefreshUI()
    {
        lb_BabyNickName.text = ParentUser.getInstance().babyNickName;
        lb_BabyBorth.text = ParentUser.getInstance().ChildBirthday;

        // Codes 0 and 1 map to fixed labels and any other value clears the label; parentSex below
        // follows the same rule.
        if (ParentUser.getInstance().sex == 0)
        {
            lb_BabySex.text = "公主";
        }
        else if (ParentUser.getInstance().sex == 1)
        {
            lb_BabySex.text = "王子";
        }
        else
        {
            lb_BabySex.text = string.Empty;
        }

        if (ParentUser.getInstance().parentSex == 0)
        {
            lb_MyIdentity.text = "妈妈";
        }
        else if (ParentUser.getInstance().parentSex == 1)
        {
            lb_MyIdentity.text = "爸爸";
        }
        else
        {
            lb_MyIdentity.text = string.Empty;
        }

        lb_MyNickName.text = ParentUser.getInstance().NickName;
    }

    public void SetBabyNickName()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ChildPage);
        // The birthday and sex buttons share this path, so all three open the child page with type
        // 2.
        UIParentBabyInfro.type = 2;
    }
	public void SetBabyBorth()
    {
        SetBabyNickName();
    }
    public void SetBabySex()
    {
        SetBabyNickName();
    }
    public void SetMyIdentity()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ParentPage);
        UIParentInforManage.typeForparent = 2;
    }
    public void SetMyNickName()
    {
        // Shares SetMyIdentity's path, opening the parent page with typeForparent 2.
        SetMyIdentity();
    }

    public void GetInfro(string mm, string ss)
    {
        RefreshUI();
    }
	
}
