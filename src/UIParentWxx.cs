/*
 * Runs the Wxx choice screen. The six prompt labels and the description are copied from
 * ParentGameWxxManager, and each toggle change writes the picked option index into the manager's
 * choise1, choise2 or choise3 by toggle group. The next button refuses to submit until all three
 * are set, then logs and sends the progress content. The server's "107" reply opens the result
 * scene. Toggle and event listeners are added in Start and removed in OnDestroy, so a destroyed
 * screen no longer reacts.
 */
using UnityEngine;

public class UIParentWxx : MonoBehaviour {
    //选择1
    int choise1;
    //选择2
    int choise2;
    //选择3
    int choise3;

    /**
     * Func:行为一
     */
    public UILabel lb_Behavior1;
    /**
     * Func:行为二
     */
    public UILabel lb_Behavior2;
    /**
     * Func:情绪一
     */
    public UILabel lb_Feel1;
    /**
     * Func:情绪二
     */
    public UILabel lb_Feel2;
    /**
     * Func:影响一
     */
    public UILabel lb_Affect1;
    /**
     * Func:影响二
     */
    public UILabel lb_Affect2;
    /**
     * Func:描述
     */
    public UILabel lb_Desc;

    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(
            1,
            "我信息",
            true,
            "关闭",
            UIParentHeader.getInstance().closeGame
        );
        // The labels are filled before the manager's init() runs, so they show whatever text the
        // manager already holds at that moment.
        RefreshUI();
        ParentGameWxxManager.getInstance().init();

        //增加按钮监听
        UIToggle[] toggleList = this.gameObject.GetComponentsInChildren<UIToggle>() as UIToggle[];
        foreach (UIToggle tgg in toggleList)
        {
            EventDelegate.Add(tgg.onChange, OnToggleValueChange);
        }
        ParentEventManager.Instance.AddEvent("107", gameResultReturn);
    }
    /**
     * Func:刷新UI
     */
    private void RefreshUI()
    {
        lb_Behavior1.text = ParentGameWxxManager.getInstance().wxxBehavior1;
        lb_Behavior2.text = ParentGameWxxManager.getInstance().wxxBehavior2;
        lb_Feel1.text = ParentGameWxxManager.getInstance().wxxFeel1;
        lb_Feel2.text = ParentGameWxxManager.getInstance().wxxFeel2;
        lb_Affect1.text = ParentGameWxxManager.getInstance().wxxAffect1;
        lb_Affect2.text = ParentGameWxxManager.getInstance().wxxAffect2;
        lb_Desc.text = ParentGameWxxManager.getInstance().wxxDesc;

    }

    private void OnDestroy()
    {
        //清除toggle
        Debug.Log("destroy");
        // The toggles are looked up again the same way, so only those active at destroy time are
        // unhooked.
        UIToggle[] toggleList = this.gameObject.GetComponentsInChildren<UIToggle>() as UIToggle[];
        foreach (UIToggle tgg in toggleList)
        {
            EventDelegate.Remove(tgg.onChange, OnToggleValueChange);
        }
        ParentEventManager.Instance.RemoveEvent("107", gameResultReturn);
    }
    /**
     * Func:下一步
     */
    public void NextBtnDown()
    {
        print(ParentGameWxxManager.getInstance().choise1 + "," + ParentGameWxxManager.getInstance().choise2 + "," + ParentGameWxxManager.getInstance().choise3);
        // A zero choice means "not picked", so the check depends on toggle indexes starting above
        // zero.
        if (ParentGameWxxManager.getInstance().choise1 == 0
            || ParentGameWxxManager.getInstance().choise2 == 0
            || ParentGameWxxManager.getInstance().choise3 == 0)
        {
            UIParentComfirm.instance.ShowTips("请选择全部选项后，才能生成对话", null);
            return;
        }


        //------- 日志接口
        LogRecord.gameRecordLog_6(2, ParentGameWxxManager.getInstance().getProgressContent());
        GameNetService.game6Result(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, ParentGameWxxManager.getInstance().getProgressContent());
    }

    //指定toggle事件
    private void OnToggleValueChange()
    {
        // onChange fires both when a toggle turns on and when it turns off; only the one switching
        // on records a choice.
        if (UIToggle.current.value)
        {
            int group = UIToggle.current.group;
            print("group:" + group);
            print("name:" + UIToggle.current.name);
            print("value:" + UIToggle.current.value);
            // The option index is the number after the first underscore in the toggle's name, so a
            // name like "Toggle_3" gives 3; a name without an underscore or with a non-number
            // there throws.
            int index = int.Parse(UIToggle.current.name.Split('_')[1]);
            print("index:" + index);
            // Toggles in groups other than 1, 2 or 3 change nothing.
            switch (group)
            {
                case 1:
                    ParentGameWxxManager.getInstance().choise1 = index;
                    break;
                case 2:
                    ParentGameWxxManager.getInstance().choise2 = index;
                    break;
                case 3:
                    ParentGameWxxManager.getInstance().choise3 = index;
                    break;
            }
        }
    }

    /**
     * Func:结果返回，进入结果页面
     */
    private void gameResultReturn(string strEvent, string args)
	{
	    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWxxResult);
	}
}
