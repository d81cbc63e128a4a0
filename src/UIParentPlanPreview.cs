/*
 * Subscription preview page titled with the current test's plan name and offering a single
 * subscribe action. SubscriptionDown sends the same save request as UIParentPlan and sets the same
 * static flags. The "1008", "1009" and "1011" replies open dialogs, each leading to Scene_My or
 * the first page. Handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using LitJson;

//订阅方案 方案预览

public class UIParentPlanPreview : MonoBehaviour
{
	public GameObject planPreviewItem;
	public GameObject planPreviewList;
	public UITexture texture_Bg;

	//工具变量

	private float itemY=0f;

	public UIScrollView scrollView;
	// Use this for initialization
	private void Start ()
	{
		UIParentHeader.getInstance().setHeader(1, ParentTestManager.getInstance().currentTest.planName,true,null,null);
		// Stores the template's y and hides the template before RefreshUI.
		itemY = planPreviewItem.transform.localPosition.y;
		planPreviewItem.gameObject.SetActive (false);
		RefreshUI ();
		ParentEventManager.Instance.AddEvent ("1008", SaveUserSchemeReturn);	
		ParentEventManager.Instance.AddEvent ("1009", ThreePlanIsDoReturn);	
		ParentEventManager.Instance.AddEvent ("1011", CurrentPlanIsDownReturn);	
	}

	void OnDestroy ()
	{
		ParentEventManager.Instance.RemoveEvent ("1008", SaveUserSchemeReturn);	
		ParentEventManager.Instance.RemoveEvent ("1009", ThreePlanIsDoReturn);	
		ParentEventManager.Instance.RemoveEvent ("1011", CurrentPlanIsDownReturn);	
	}

	void CurrentPlanIsDownReturn(string strEvent,string args)
	{
		UIParentComfirm.instance.ShowComfirm("您已订阅过该方案，完成后才可再次订阅哦~ ", GotoMy, GotoMain, "查看订阅", "学习其他");
	}


	/// <summary>
	/// 保存订阅成功  或者  返回方案列表   该接口回调  显示订阅成功提示窗口   
	/// </summary>
	private void SaveUserSchemeReturn(string strEvent, string args)
	{
		UIParentComfirm.instance.ShowTipsBtn("订阅成功！", GotoMy, "好的");
	}

	private void GotoMy()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
	}

	private void GotoMain()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
	}

	/// <summary>
	/// threes the plan is do return.
	/// </summary>
	/// <param name="strEvent">String event.</param>
	/// <param name="args">Arguments.</param>
	private void ThreePlanIsDoReturn(string strEvent, string args)
	{
		UIParentComfirm.instance.ShowComfirm("为保证您能有更充足的学习时间和更好的学习效果，同时订阅的方案不能超过3个哟~ ", GotoMy, GotoMain, "查看订阅", "学习其他");
	}

	private void RefreshUI ()
	{
	}

	/// <summary>
	/// Uses the same arguments as UIParentPlan.SubscriptionDown.
	/// </summary>
	public void SubscriptionDown ()
	{
		NetTest.SaveUserScheme (ParentTestManager.getInstance().currentTest.planID, ParentCourseManage.GetInstance().currentCourse.id,
			ParentTestManager.getInstance().currentTest.pageType, ParentTestManager.getInstance().currentTest.id);

		UIParentFirstPageManage.isFromSub = true;
		UIparentMoreCoursePage.isFromSub1 = true;
	}
}
