/*
 * Edits the baby's birthday, nickname and sex, sends them to the server, and moves to another
 * scene when event "3" fires. The static type, set before the scene opens, picks the mode: 1
 * starts with empty fields, a "next" label and a skip action, while other values fill the fields
 * from ParentUser and label the button "save". loginDown validates the input, writes it into
 * ParentUser and calls NetTest.userInfoUpdate. DoneChildInfo then navigates for types 1 and 2
 * only.
 */
using UnityEngine;


//宝宝基本信息

public class UIParentBabyInfro : MonoBehaviour {

    //宝宝名字年龄的输入框
    public UIInput ageInput;
    public UIInput nameInput;
    private string ageString;
    private string getName;

    public UIToggle selectBoyButton;
    public UIToggle selectgirlButton;
    /// <summary>
    /// Only Choose sets this, and loginDown refuses to save while it is false.
    /// </summary>
    private bool isChoose;

    private string sex;

    //0为保存 1为修改
    public static int type = 0;

    public UILabel nextButtonLabel;
    // Use this for initialization
    void Start()
    {
        UIRefresh();
        ParentEventManager.Instance.AddEvent("3", DoneChildInfo);
        if (type == 1)
        {
            nextButtonLabel.text = "下一步";
            UIParentHeader.getInstance().setHeader(1, "会员信息", false, "跳过", GoToParentPage);
        }
        else
        {
            nextButtonLabel.text = "保存";
            UIParentHeader.getInstance().setHeader(1, "会员信息", true, null, null);
        }
    }

    //UI刷新
    private void UIRefresh()
    {

        Debug.Log(ParentUser.getInstance().Sex + "++++++++++" + ParentUser.getInstance().loginStatus);
        if (type == 1)
        {
            return;
        }
        // Dashes are stripped, so a stored 2016-01-01 shows as 20160101, the format loginDown
        // checks.
        ageInput.value = ParentUser.getInstance().childbirthday.Replace("-", string.Empty);
        print(ParentUser.getInstance().babyNickName + "+++++++++++++++++++++++++++++++++++++++++++++++++");
        nameInput.value = ParentUser.getInstance().babyNickName;
       sex = ParentUser.getInstance().Sex+"";
        // Sex 0 selects the girl toggle and 1 the boy toggle; any other value leaves both toggles
        // as they are.
        if (sex == "0")
        {
            selectgirlButton.Set(true);
        }
        else if(sex=="1")
        {
            selectBoyButton.Set(true);
        }
        else
        {
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 委托事件

    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("3", DoneChildInfo);
    }

    #endregion

    #region 功能性代码

    //选择按钮
    public void Choose()
    {

        // Acts only when a toggle turns on, mapping the sprite name to sex "1" for boy and "0" for
        // girl.
        if (UIToggle.current.value)
        {
            int group = UIToggle.current.group;
            isChoose = true;
            //判断选择的按钮
			if (UIToggle.current.name == "BoySprite")
            {
                sex = "1";
                
            }
            else if ((UIToggle.current.name == "GirlSprite"))
            {
                sex = "0";
            }
        }

    }

	//保存按钮
	public void loginDown()
	{

		// Checks run in order and stop at the first failure with a tip: network, sex chosen,
		// birthday format, then nickname length.
		if (!CommonUtil.internetEnabled())
		{
			UIParentComfirm.instance.ShowTips("手机没有联网，请设置.");
			return;
		}
        if (!isChoose)
        {
            UIParentComfirm.instance.ShowTips("请选择宝宝性别");
            return;
        }
		//获取输入框的信息
		ageString = ageInput.value.Trim();
		getName = nameInput.value.Trim();

		//判断输入格式是否正确
		
		
        if (!CommonUtil.isStarderdAge(ageString))
		{
			UIParentComfirm.instance.ShowTips("请输入宝宝生日，格式如20160101");
			return;
		}

		if (getName == null)
		{
			UIParentComfirm.instance.ShowTips("请设置宝宝昵称");
			return;
		}

		// Per the tip shown, a Chinese character counts as 2, so the nickname may be 1 to 10
		// Chinese characters or 2 to 20 other characters.
		int length = CommonUtil.GetLength(getName);
		//用户昵称长度不能小于2位大于20位
		if (length < 2 || length > 20)
		{
			UIParentComfirm.instance.ShowTips("用户昵称请保持2-20位，中文字符算2位");
			return;
		}

		//上传用户信息
		DictionaryList<string, string> messageDic = new DictionaryList<string, string>();
		messageDic.Add("childbirth", ageString);
		messageDic.Add("sex", sex);
		messageDic.Add("childnickname", getName);

        // ParentUser is updated before the request is sent, so the local values change whatever
        // the upload's outcome.
        ParentUser.getInstance().childbirthday = ageString;
        ParentUser.getInstance().babyNickName = getName;
        ParentUser.getInstance().Sex = int.Parse(sex.ToString());

        NetTest.userInfoUpdate(messageDic);
    }

	//方法完成后的回调
	public void DoneChildInfo (string strEvent,string args)
	{
        //由VIP界面跳转过来的
		if (type == 2)
		{
			ParentScenesManager.getInstance().popScene();
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_VipInfo);
		}
        //表示从APP调用的
		else if (type == 1)
		{
			// Type 1 goes to the parent page and sets UIParentInforManage.typeForparent to 1, the
			// same as the skip button; type 0 does nothing here.
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ParentPage);
            UIParentInforManage.typeForparent = 1;
		}
       

    }

    //跳过按钮的点击回调
    public void GoToParentPage()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ParentPage);
        UIParentInforManage.typeForparent = 1;
    }

		#endregion
}
