/*
 * Edits the parent's nickname and identity and saves them through NetTest.userInfoUpdate. The
 * static typeForparent is set before the scene opens. It picks between mode 1, which has a skip
 * button, and an edit mode prefilled from ParentUser. It also decides where the event "3" reply
 * leads.
 */
using UnityEngine;
using System;

public class UIParentInforManage : MonoBehaviour 
{
    bool isChoose=false;
    public UILabel fatherOrMother;
    public static int typeForparent = 0;
    public UILabel nameLabel;
    public UIInput nameInput;
    public UIToggle motherButton;
    public UIToggle fatherButton;
   
    string nameString;
    string sex;
    void Start () 
    {
        // Event "3" is the save reply; the handler is removed in OnDestroy.
        ParentEventManager.Instance.AddEvent("3", DoneInfroParent);
        if (typeForparent == 1)
        {
            nameLabel.text = "您的昵称";
            fatherOrMother.text = "您的身份";
            UIParentHeader.getInstance().setHeader(1, "会员信息", true, "跳过", UserInfroReturn);
       
        } 
        else
        {
            nameLabel.text = "我的昵称";
            fatherOrMother.text = "我的身份";
            UIParentHeader.getInstance().setHeader(1, "会员信息", true, null, null);
            // Prefilled from the stored user. A parentSex of 0 or 1 checks the matching toggle and
            // sets sex.
            nameInput.value = ParentUser.getInstance().nickName;
            if (ParentUser.getInstance().parentSex == 0)
            {
                sex = "0";
                motherButton.Set(true);
            }
            else if (ParentUser.getInstance().parentSex == 1)
            {
                sex = "1";
                fatherButton.Set(true);
            }
            else
                return;
        }
	}

    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("3", DoneInfroParent);
    }
    void Update () 
    {	
	}

    public void ToggleChangeValue()
    {

        // Only toggles switching on count, and the object's name maps to sex "0" or "1".
        if (UIToggle.current.value == true)
        {
            isChoose = true;
            if (UIToggle.current.name == "MothgerSprite")
            {
                sex = "0";
            }  
            else if (UIToggle.current.name == "FatherSprite")
            {
                sex = "1";
            }
        }
    }
    public void NextButton()
    {
        // Checks run in order: network, selection, then nickname length. The first failure shows a
        // tip and sends nothing.
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTips("手机没有联网，请设置.", null);
            return;
        }
        
        if (!isChoose)
        {
            UIParentComfirm.instance.ShowTips("请选择性别", null);
            return;
        }
        nameString = nameInput.value.Trim();
        int nameStringLength = CommonUtil.GetLength(nameString);
        // The trimmed text, measured by CommonUtil.GetLength, must be from 2 to 20 long.
        if (nameStringLength < 2 || nameStringLength > 20)
        {
            UIParentComfirm.instance.ShowTips("用户昵称请保持2-20位，中文字符算2位", null);
            return;
        }
        DictionaryList<string, string> parameter = new DictionaryList<string, string>();
        parameter.Add("username", nameString);
        parameter.Add("parentsex", sex); 

        // The local user is updated before the request is sent, whatever the reply turns out to
        // be.
        ParentUser.getInstance().NickName = nameString;
        ParentUser.getInstance().ParentSex = int.Parse(sex.ToString());

        NetTest.userInfoUpdate(parameter);

    }

    public void DoneInfroParent(string strEvent, string args)
    {
        // Mode 2 pops this scene and opens the VIP info scene; any other mode goes to the first
        // page.
        if (typeForparent == 2)
        {
            ParentScenesManager.getInstance().popScene();
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_VipInfo);
        }
        else
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
    }

    public void UserInfroReturn()
    {
        // Skip: returns to the key scene, then opens My if the top scene is in topSceneList, or
        // that top scene otherwise.
        ParentScenesManager.getInstance().backToKeyScene();
        string topScene=ParentScenesManager.getInstance().getTopScene();
        if (ParentScenesManager.getInstance().topSceneList.Contains(topScene))
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(topScene);
        }
    }
	
}
