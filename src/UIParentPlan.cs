/*
 * Builds the scrollable plan guide page: a vertical list of link items, each holding its steps as
 * plan items with coloured tag labels, plus an optional score-history block. Start picks a data
 * source from planEnter. Sources 1 and 2 send a request, and its reply event fills plan and builds
 * the list; source 3 assembles the plan locally and builds at once. The static itemLinkY is a
 * running y cursor shared by Start, SetHistoryPlanSorce, the expand and collapse buttons and
 * RefreshList, so each of them must set it before RefreshList consumes it. Subscribe and delete
 * send requests whose reply events open dialogs that lead to other scenes.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// UI家长方案导览脚本.
/// </summary>
public class UIParentPlan : MonoBehaviour
{
	public UITexture spr_Top;
	/// <summary>
	/// The link list gameobject.
	/// </summary>
	public GameObject linkList;
	/// <summary>
	/// The link item.
	/// </summary>
	public GameObject linkItem;
	/// <summary>
	/// The plan item.
	/// </summary>
	public GameObject planItem;
	/// <summary>
	/// Set by a reply handler, or in Start for source 3; RefreshList and DeletePlan read it after
	/// that.
	/// </summary>
	private ParentsPlan plan;
	/// <summary>
	/// The lb_ botton.
	/// </summary>
	public UILabel lb_Botton;

	//设置当前列表的链接项在方案列表中的位置
	public static float itemLinkY=0f;
	//私有类型
	private float itemHeight = 0f;
	/// <summary>
	/// Position of the first plan item inside a link item; each further step sits 260.5 lower, so
	/// the items of a link with n steps end at -218 - 260.5·n.
	/// </summary>
	private static Vector3 vecPlan = new Vector3 (0f, -218f, 0f);
	//tagItem
	public GameObject tagItem;
	/// <summary>
	/// Start position of the first tag on a step's title label; the y is lowered for multi-line
	/// titles in RefreshList.
	/// </summary>
	private static Vector3 vecTag=new Vector3(-323f,-51.5f,0f);
	/// <summary>
	/// Horizontal cursor for the tags of one plan item, reset to vecTag.x per item and advanced by
	/// 5 plus UIParentPlanTagItem.width1 after each tag.
	/// </summary>
	public static float itemTagX=0f;

	/// <summary>
	/// Count of steps placed by earlier links, added to each local step index so plan items index
	/// plan.methodList across all links: with links of 3 and 2 steps, the second link's steps get
	/// indices 3 and 4.
	/// </summary>
	private static int stepIndex=0;

	/// <summary>
	/// The t ex ur e_ sub scription.
	/// </summary>
	public UITexture texture_SubScription;
	public GameObject historyPlanSorceMore;
	public GameObject historyPlanSorcePackUp;
	public GameObject userScoreItem;
	public GameObject btnMore;
	public GameObject btnPackUp;
	public UILabel lb_HistoryInfoPickUp;
	public UILabel lb_HistoryInfoMore;

	//删除方案
	public UIButton btnDelete;
	/// <summary> 
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// A finished plan skips this page; the flag is cleared first so a later visit builds the
		// page normally. Returning here also skips every AddEvent below.
		if(ParentCourseManage.GetInstance().currentPlanIsFinish){

			ParentCourseManage.GetInstance().currentPlanIsFinish=false;
			//试试跳转到学习报告页
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_PlanScore);
			return;
		}
		UIParentHeader.getInstance().setHeader(1, "订阅方案导览",true,null,null);
		// OnDestroy removes each handler added in Start.
		ParentEventManager.Instance.AddEvent ("2014", GetPlanByIdReturn);
		ParentEventManager.Instance.AddEvent ("2017", GetPlanScoreReturn);
		ParentEventManager.Instance.AddEvent ("2019", PlanDeleteOverReturn);
		//是否第一次进入QA专业版方案预览页面
		if (ParentUser.getInstance ().firstEnterPlan) {
			spr_Top.gameObject.SetActive(true);
			ParentUser.getInstance ().firstEnterPlan = false;
			itemLinkY = 623f;
		} else {
			spr_Top.gameObject.SetActive(false);
			itemLinkY = 725f;
		}

		historyPlanSorceMore.SetActive (false);
		historyPlanSorcePackUp.SetActive (false);

		switch (ParentCourseManage.GetInstance ().planEnter) {
		//跳转来源：我的订阅
		case 1:
			btnDelete.gameObject.SetActive (true);
			// The list is built later, when the "2014" reply runs GetPlanByIdReturn.
			NetTest.GetPlanByID (ParentCourseManage.GetInstance ().CurrentPlan.flagID);
			break;
		case 2:
			
			btnDelete.gameObject.SetActive (true);
			spr_Top.gameObject.SetActive(false);
			itemLinkY = 623f;
			// Forces the 623 start on every visit; the "2017" reply builds the history block,
			// which lowers itemLinkY further, before building the list.
			NetTest.GetSchemeScoreHistory (ParentCourseManage.GetInstance ().CurrentPlan.id);
			break;
		//跳转来源，接服方案列表进入预览界面
		case 3:
			btnDelete.gameObject.SetActive (false);
			// Builds the plan from the selected method IDs, resolving each one through
			// ParentMethodManager, and takes the link grouping from ParentTestManager. No request
			// is sent, so the list is built immediately and delete stays hidden.
			plan = new ParentsPlan ();
			for(int i=0;i<ParentTestManager.getInstance().methodIDList.Length();i++){
				ParentMethod Method=new ParentMethod();
				Method=ParentMethodManager.getInstance().methodList.getValue(ParentTestManager.getInstance().methodIDList.getValueByIndex(i));
				plan.methodList.Add (Method);
			}
			plan.linkList = ParentTestManager.getInstance ().linkList;
			spr_Top.gameObject.SetActive(false);
			itemLinkY = 725f;
			RefreshList ();
			lb_Botton.gameObject.SetActive(false);
			UIParentComfirm.instance.ShowTips ("订阅后就可以查看每一步的详细方案啦~", null);
			break;
		default:
			break;
		}
		itemHeight = planItem.transform.FindChild ("Texture_Bg").GetComponent<UITexture> ().height;
		// These handlers are added after the switch, so they are also in place when source 3 has
		// already built the list.
		ParentEventManager.Instance.AddEvent ("1010", MethodIsFinishReturn);
		ParentEventManager.Instance.AddEvent ("1009", ThreePlanIsDoReturn);	
		ParentEventManager.Instance.AddEvent ("1008", SaveUserSchemeReturn);	
		ParentEventManager.Instance.AddEvent ("1011", CurrentPlanIsDownReturn);

	}


	//接收得到方案历史得分
	void GetPlanScoreReturn(string strEvent,string args)
	{
		// Reads CurrentPlan rather than args. The history block is built before the list because
		// it lowers itemLinkY.
		plan = ParentCourseManage.GetInstance().CurrentPlan;
		SetHistoryPlanSorce ();
		RefreshList ();
	}
	//方案历史得分
	void SetHistoryPlanSorce()
	{
		historyPlanSorceMore.gameObject.SetActive (true);
		// A plan without planScores hides both history views and leaves itemLinkY unchanged.
		if (plan.planScores == null) {
			historyPlanSorceMore.gameObject.SetActive (false);
			historyPlanSorcePackUp.gameObject.SetActive (false);
		} else {
			lb_HistoryInfoPickUp.text = "您共订阅此方案" + plan.planScores.Length + "次，学习效果分别为：";
			lb_HistoryInfoMore.text = "您共订阅此方案" + plan.planScores.Length + "次，学习效果分别为：";
			historyPlanSorcePackUp.SetActive (true);
			// The collapsed view shows only the first score. Dates lose their first five
			// characters through Substring(5), so each date must be at least that long.
			float y = userScoreItem.transform.localPosition.y;
			UIParentUserScoreItem item = NGUITools.AddChild (historyPlanSorcePackUp, userScoreItem).GetComponent<UIParentUserScoreItem> ();
			item.gameObject.SetActive (true);
			item.SetContent (plan.planScores [0], plan.planDates [0].Substring (5));
			Vector3 v = userScoreItem.transform.localPosition;
			item.transform.localPosition = new Vector3 (v.x, y, v.z);
			y -= 121f;
			// With a single score there is nothing to expand, so the More button is hidden.
			if (plan.planScores.Length == 1) {
				btnMore.SetActive (false);
			} else {
				btnMore.SetActive (true);

				float m = userScoreItem.transform.localPosition.y;
				// The expanded view lists every score, 121 apart, starting from the template's y.
				for (int i = 0; i < plan.planScores.Length; i++) {
					UIParentUserScoreItem item2 = NGUITools.AddChild (historyPlanSorceMore, userScoreItem).GetComponent<UIParentUserScoreItem> ();
					item2.gameObject.SetActive (true);
					item2.SetContent (plan.planScores [i],plan.planDates[i].Substring(5));
					Vector3 v2 = userScoreItem.transform.localPosition;
					item2.transform.localPosition = new Vector3 (v2.x, m, v2.z);
					m -= 121f;
				}
				// Grows the expanded background by 121 per score beyond three and moves the
				// collapse button down by the same amount. With 5 scores dis = 242; with 2 scores
				// it is -121, so both shrink.
				float dis = (plan.planScores.Length - 3) * 121;
				historyPlanSorceMore.GetComponent<UITexture> ().height += (int)dis;
				Vector3 pv = btnPackUp.transform.localPosition;
				btnPackUp.transform.localPosition = new Vector3 (pv.x, pv.y - dis, pv.z);
			}

			// Moves the list start below the collapsed block, minus 100 of overlap; for example, a
			// block 300 high lowers itemLinkY by 200.
			itemLinkY -= historyPlanSorcePackUp.GetComponent<UITexture> ().height - 100;
			// The expanded view is filled but stays hidden until BtnMoreDown.
			historyPlanSorceMore.SetActive (false);
		}
	}

	/// <summary>
	/// Gets the plan by identifier return.
	/// </summary>
	/// <param name="strEvent">String event.</param>
	/// <param name="args">Arguments.</param>
	private void GetPlanByIdReturn (string strEvent, string args)
	{
		// Reads CurrentPlan rather than args, then builds the list from the current itemLinkY.
		plan = ParentCourseManage.GetInstance ().CurrentPlan;
		RefreshList ();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy ()
	{
		ParentEventManager.Instance.RemoveEvent ("1010", MethodIsFinishReturn);
		ParentEventManager.Instance.RemoveEvent("2014", GetPlanByIdReturn);
		ParentEventManager.Instance.RemoveEvent("1009", ThreePlanIsDoReturn);	
		ParentEventManager.Instance.RemoveEvent ("1008", SaveUserSchemeReturn);	
		ParentEventManager.Instance.RemoveEvent ("1011", CurrentPlanIsDownReturn);	
		ParentEventManager.Instance.RemoveEvent ("2017", GetPlanScoreReturn);
		ParentEventManager.Instance.RemoveEvent ("2019", PlanDeleteOverReturn);
	}


	/// <summary>
	/// currentPlanIsDown return.
	/// </summary>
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


	/// <summary>
	/// Refreshs the list.
	/// </summary>
	private void RefreshList ()
	{
		// Restores the scroll offset saved when a step's detail page was opened, moving the clip
		// by the same amount as the panel moves so content stays in view.
		float panelY = linkList.transform.localPosition.y;
		linkList.GetComponent<UIPanel>().transform.localPosition = new Vector3 (0f, ParentCourseManage.GetInstance().planListPositionChange, 0f);
		Vector2 clipIndex = linkList.GetComponent<UIPanel> ().clipOffset;
		linkList.GetComponent<UIPanel> ().clipOffset = new Vector2 (clipIndex.x, clipIndex.y + panelY - ParentCourseManage.GetInstance().planListPositionChange);

		// Reset on each build so rebuilds from BtnMoreDown or BtnPackDown number the steps from 0
		// again.
		stepIndex = 0;
		//根据链接数加载链接Item
		for (int i = 0; i < plan.linkList.Length (); i++) {
			// Each link item is placed at the current itemLinkY. Its plan items are its children,
			// so their y values are relative to it.
			UIParentLinkItem linkItem_New = NGUITools.AddChild (linkList, linkItem).GetComponent<UIParentLinkItem> ();
			linkItem_New.gameObject.SetActive (true);

			linkItem_New.SetContent (i, plan.linkList.keyList[i]);
			Vector3 v = linkItem.transform.localPosition;
			linkItem_New.transform.localPosition = new Vector3 (v.x, itemLinkY, v.z);

			// tempPlanY walks down from -218 by 260.5 per step.
			float tempPlanY = vecPlan.y;
			LinkInfo linkInfo = plan.linkList.getValueByIndex (i);

			for (int j = 0; j < linkInfo.methodList.Length (); j++) {
				
				UIParentPlanItem Item_New = NGUITools.AddChild (linkItem_New.gameObject, planItem).GetComponent<UIParentPlanItem> ();
				Item_New.gameObject.SetActive (true);
				// j + stepIndex is the step's index in plan.methodList.
				Item_New.SetContent (plan, j + stepIndex);
				Item_New.transform.localPosition = new Vector3 (vecPlan.x, tempPlanY, vecPlan.z);
				tempPlanY -= 260.5f;
				// The tags of every step start again at the left edge.
				itemTagX = vecTag.x;
				MethodWithTagInfo methodWithTagInfo = linkInfo.methodList.getValueByIndex (j);
				for (int k = 0; k < methodWithTagInfo.tagList.Length (); k++) {
					UILabel lb;
					// Follows the same rule as UIParentPlanItem.SetContent: steps up to the
					// current one show their title in lb_MethodName1 and later ones in
					// lb_MethodName2, so the tag is attached to whichever label is visible.
					if (j+stepIndex <= plan.currentDayIndex - 1) {
						lb = Item_New.transform.FindChild ("lb_MethodName1").GetComponent<UILabel> ();
					} else {
						lb = Item_New.transform.FindChild ("lb_MethodName2").GetComponent<UILabel> ();
					}
					UIParentPlanTagItem item_New = NGUITools.AddChild (lb.gameObject, tagItem).GetComponent<UIParentPlanTagItem> ();
					item_New.gameObject.SetActive (true);
					// SetContent moves itemTagX past a widened tag, so the tag itself is placed from
					// the x before it, keeping the shift SetContent gave it.
					float tagX = itemTagX;
					item_New.SetContent (methodWithTagInfo.tagList.getValueByIndex(k).color, methodWithTagInfo.tagList.getValueByIndex(k).word);

					// dis is the label's height beyond one line (font size plus spacing); a
					// multi-line title lowers the tag by half of that.
					float dis = lb.localSize.y - (1* (lb.fontSize + lb.spacingY));

					if (dis > 0) {
						item_New.transform.localPosition = new Vector3 (tagX + item_New.transform.localPosition.x, vecTag.y - dis/2f, vecTag.z);
					} else {
						item_New.transform.localPosition = new Vector3 (tagX + item_New.transform.localPosition.x, vecTag.y, vecTag.z);
					}
					itemTagX += 5 + UIParentPlanTagItem.width1;
				}
			}
			stepIndex += linkInfo.methodList.Length ();
			// Moves the cursor past this link by its step span plus 218. Example: from 725 with
			// two steps, tempPlanY ends at -739, the span is 521, and itemLinkY becomes 725 - 739
			// = -14.
			itemLinkY -= ((vecPlan.y - tempPlanY) + 218f);
		}

		// Only a list reaching below -849 scrolls and gets a footer placed 10 under its end: the
		// subscribe texture for source 3, the bottom label otherwise. A shorter list disables
		// scrolling and leaves both footers as they were.
		if (itemLinkY < -849f) {

			if (ParentCourseManage.GetInstance().planEnter==3) {
					
				texture_SubScription.gameObject.SetActive (true);
				Vector3 v = texture_SubScription.transform.localPosition;
				texture_SubScription.transform.localPosition = new Vector3 (v.x, itemLinkY + 10f, v.z);
					
				lb_Botton.gameObject.SetActive (false);
			} else {
				
				lb_Botton.gameObject.SetActive (true);
				Vector3 v = lb_Botton.transform.localPosition;
				lb_Botton.transform.localPosition = new Vector3 (v.x, itemLinkY + 10f, v.z);
				texture_SubScription.gameObject.SetActive (false);
			}
			linkList.GetComponent<UIScrollView>().enabled = true;
		} else {
			linkList.GetComponent<UIScrollView>().enabled = false;
		}

	}



	/// <summary>
	/// Tops the close down.
	/// </summary>
	public void TopCloseDown ()
	{
		// Returns to the plan scene.
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
	}

	/// <summary>
	/// Gotoes the method detail.
	/// </summary>
	private void MethodIsFinishReturn (string strEvent, string args)
	{
		// Runs on the "1010" reply and opens the url of ParentMethodManager's CurrentMethod in a
		// web view.
		CommonUtil.gotoWebView(ParentMethodManager.getInstance().CurrentMethod.url);
	}

	/// <summary>
	/// Swaps to the expanded history and rebuilds the list below it. The cursor restarts at 623,
	/// the start used when history is shown, and drops by the block height minus 100.
	/// </summary>
	public void BtnMoreDown(){
		historyPlanSorceMore.SetActive (true);
		historyPlanSorcePackUp.SetActive (false);
		itemLinkY = 623f;
		itemLinkY -= historyPlanSorceMore.GetComponent<UITexture> ().height - 100;

		UIParentLinkItem[] objs = linkList.GetComponentsInChildren<UIParentLinkItem>();
		foreach (UIParentLinkItem obj in objs)
		{
			if (obj.gameObject.activeSelf)
			{
				// Only active link items are destroyed, so inactive UIParentLinkItem objects stay.
				// DestroyImmediate removes them before RefreshList adds the new set.
				DestroyImmediate(obj.gameObject);
			}
		}

		RefreshList ();
	}

	/// <summary>
	/// Mirror of BtnMoreDown for the collapsed view.
	/// </summary>
	public void BtnPackDown(){
		historyPlanSorcePackUp.SetActive (true);
		historyPlanSorceMore.SetActive (false);
		itemLinkY = 623f;
		itemLinkY -= historyPlanSorcePackUp.GetComponent<UITexture> ().height - 100;

		UIParentLinkItem[] objs = linkList.GetComponentsInChildren<UIParentLinkItem>();
		foreach (UIParentLinkItem obj in objs)
		{
			if (obj.gameObject.activeSelf)
			{
				DestroyImmediate(obj.gameObject);
			}
		}
		RefreshList ();
	}

	/// <summary>
	/// Subscriptions the down.
	/// </summary>
	public void SubscriptionDown ()
	{
		Debug.Log (ParentCourseManage.GetInstance().currentCourse.id+"@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
		// Sends the save request built from the current test and course; the "1008", "1009" and
		// "1011" replies each open a dialog.
		NetTest.SaveUserScheme (ParentTestManager.getInstance().currentTest.planID, ParentCourseManage.GetInstance().currentCourse.id,
			ParentTestManager.getInstance().currentTest.pageType, ParentTestManager.getInstance().currentTest.id);

		// Static flags read by other pages.
		UIParentFirstPageManage.isFromSub = true;
		UIparentMoreCoursePage.isFromSub1 = true;
	}

	public void BtnDeleteDown(){
		// DeletePlan runs only on confirm; the other button has no action.
		UIParentComfirm.instance.ShowComfirm ("删除后将不会保留在您的学习记录中。真的要删除吗？",DeletePlan, null,"坚决删除","不删除");
	}

	void DeletePlan(){
		// Deletes by plan.flagID; the "2019" reply shows the success tip, which leads to Scene_My.
		NetTest.DeleteScheme (plan.flagID);
		UIParentFirstPageManage.isDoPlan = true;
		UIparentMoreCoursePage.isHaveDoPlan=true;
	}

	void PlanDeleteOverReturn(string strEvent,string args)
	{

		UIParentComfirm.instance.ShowTipsBtn ("删除成功",GotoMy,"好的");
	}

}
