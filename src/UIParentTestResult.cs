/*
 * Shows the current test's result and, depending on the entry mode, either a subscribable plan or
 * a finish view. Start requests the result for currentTestId, and event "8" calls RefreshUI.
 * RefreshUI fills the labels and resizes each background texture to fit its label, shifting later
 * textures down. Events "1008", "1009" and "1011" answer a subscription with dialogs leading to
 * the My or first-page scenes.
 */
using UnityEngine;

public class UIParentTestResult:MonoBehaviour
{
	public GameObject goResult;
	public GameObject goAdvice;
	public UITexture texture_ResultDes;
	public UILabel lb_ResultDes;
	public UITexture texture_ResultDetail;
	public UILabel lb_ResultDetail;
	public UITexture texture_AdviceDes;
	public UILabel lb_AdviceDes;
	public UITexture texture_AdviceDetail;
	public UILabel lb_AdviceDetail;
	public UITexture texture_AdviceDetail2;
	public UILabel lb_AdviceDetail2;
	public GameObject btnGroup;
	public UISprite spr_adviceIcon1;
	public UISprite spr_adviceIcon2;
	public GameObject panel_Content;
	/// <summary>
	/// Running total of height added to textures; each later texture is pushed down by it, so
	/// textures must be processed top to bottom.
	/// </summary>
	private float changeCount;

	public UITexture texture_Finish;

	void Start ()
	{
		string name = ParentTestManager.getInstance().currentTest.name;
		UIParentHeader.getInstance().setHeader(1,name,true,null,null);
		ParentEventManager.Instance.AddEvent("1008", SaveUserSchemeReturn);
		ParentEventManager.Instance.AddEvent("1009", ThreePlanIsDoReturn);
		ParentEventManager.Instance.AddEvent("1011", CurrentPlanIsDownReturn);

		DictionaryList<string, string> param = new DictionaryList<string, string>();
		param.Add("pageId", ParentTestManager.getInstance().currentTestId);
		NetTest.RequestTestResult(param);
		ParentEventManager.Instance.AddEvent("8", RefreshUI);
	}

	private void ThreePlanIsDoReturn (string strEvent, string args)
	{
		UIParentComfirm.instance.ShowComfirm("为保证您能有更充足的学习时间和更好的学习效果，同时订阅的方案不能超过3个哟~ ", GotoMy, GotoMain, "查看订阅", "学习其他");
	}

	void OnDestroy ()
	{
		ParentEventManager.Instance.RemoveEvent("1008", SaveUserSchemeReturn);
		ParentEventManager.Instance.RemoveEvent("1009", ThreePlanIsDoReturn);
		ParentEventManager.Instance.RemoveEvent("1011", CurrentPlanIsDownReturn);
		ParentEventManager.Instance.RemoveEvent("8", RefreshUI);
	}

	private void CurrentPlanIsDownReturn (string strEvent, string args)//当前方案已订阅
	{
		UIParentComfirm.instance.ShowComfirm("您已订阅过该方案，完成后才可再次订阅哦~ ", GotoMy, GotoMain, "查看订阅", "学习其他");
	}

	private void SaveUserSchemeReturn (string strEvent, string args)
	{
		UIParentComfirm.instance.ShowTipsBtn("订阅成功！", GotoMy, "好的", -1f);
	}

	private void GotoMy ()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
	}

	private void GotoMain ()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
	}

	public void RefreshUI ()
	{
		goResult.SetActive(true);
		lb_ResultDes.text = UIUtil.LabelTextBold(ParentTestManager.getInstance().currentTest.resultDes);
		UIComponentChange(lb_ResultDes, texture_ResultDes, 2, 0);
		lb_ResultDetail.text = UIUtil.LineFeedDeal(ParentTestManager.getInstance().currentTest.resultContent);
		UIComponentChange(lb_ResultDetail, texture_ResultDetail, 4, 1);

		// testEnter 1 shows the plan block with the subscribe buttons; any other value shows the
		// finish view.
		if(ParentTestManager.getInstance().testEnter == 1)
		{
			goAdvice.SetActive(true);
			texture_AdviceDetail2.gameObject.SetActive(false);
			texture_Finish.gameObject.SetActive(false);
			
			lb_AdviceDes.text = UIUtil.LabelTextBold(ParentTestManager.getInstance().currentTest.planName);
			UIComponentChange(lb_AdviceDes, texture_AdviceDes, 2, 0);
			lb_AdviceDetail.text = UIUtil.LineFeedDeal(ParentTestManager.getInstance().currentTest.adviseContent);//固定
			UIComponentChange(lb_AdviceDetail, texture_AdviceDetail, 7, 1);
			
			Vector3 adviceIcon1Pos = spr_adviceIcon1.transform.localPosition;
			// When the plan title needs more than two lines, the first advice icon moves up by
			// half the extra height.
			if(lb_AdviceDes.localSize.y - ((lb_AdviceDes.fontSize + lb_AdviceDes.spacingY) * 2) > 0)//换行
			{
				spr_adviceIcon1.transform.localPosition = new Vector3(adviceIcon1Pos.x, adviceIcon1Pos.y + ((lb_AdviceDes.localSize.y - ((lb_AdviceDes.fontSize + lb_AdviceDes.spacingY) * 2)))/2, adviceIcon1Pos.z);
			}
			btnGroup.SetActive(true);
		}
		else
		{
			texture_AdviceDetail2.gameObject.SetActive(true);
			goAdvice.SetActive(false);
			btnGroup.SetActive(false);
			
			texture_Finish.gameObject.SetActive(true);
			lb_AdviceDetail2.text = UIUtil.LineFeedDeal(ParentTestManager.getInstance().currentTest.adviseContent);//固定lb_AdviceDetail
			UIComponentChange(lb_AdviceDetail2, texture_AdviceDetail2, 9, 1);//固定 lb_AdviceDetail
			
			Vector3 adviceIcon2Pos = spr_adviceIcon2.transform.localPosition;//固定
			
			// Here the offset applies even when negative, so advice shorter than nine lines moves
			// the icon down.
			spr_adviceIcon2.transform.localPosition = new Vector3(adviceIcon2Pos.x, adviceIcon2Pos.y + ((lb_AdviceDetail2.localSize.y - ((lb_AdviceDetail2.fontSize + lb_AdviceDetail2.spacingY) * 9)))/2, adviceIcon2Pos.z);//固定
		}
		//执行完换行操作后，高度会发生变化 故放后面
		if(changeCount > 0)
		{
			panel_Content.GetComponent<UIScrollView>().enabled = true;
		}
		else
		{
			panel_Content.GetComponent<UIScrollView>().enabled = false;
		}
	}

	/**
	 *文本 纹理  文本行数多少
	 */
	private void UIComponentChange (UILabel lb, UITexture texture, int lineCount, int flag)
	{
		// changeHeight is the label height beyond lineCount lines. Example: fontSize 24, spacingY
		// 6 and lineCount 2 give 60, so a 90-high label yields 30. The texture then grows by 30,
		// moves down by 15 plus changeCount, and changeCount rises by 30.
		float changeHeight = lb.localSize.y - ((lb.fontSize + lb.spacingY) * lineCount);
		// flag 0 only grows a texture; flag 1 also shrinks it when the label is shorter than the
		// line budget.
		if(flag == 0)
		{
			if(changeHeight > 0)
			{
				Vector3 textureTempPos = texture.transform.localPosition;
				texture.height += (int)changeHeight;
				texture.transform.localPosition = new Vector3(textureTempPos.x, textureTempPos.y - (changeHeight/2)-changeCount, textureTempPos.z);
				// Only the flag 0 path resizes the box collider to match the grown texture.
				texture.GetComponent<BoxCollider>().size = texture.localSize;
				changeCount += changeHeight;
			}
			else
			{
				Vector3 textureTempPos = texture.transform.localPosition;
				texture.transform.localPosition = new Vector3(textureTempPos.x, textureTempPos.y - changeCount, textureTempPos.z);
			}
		}
		else if(flag == 1)
		{
			if(changeHeight != 0)
			{
				Vector3 textureTempPos = texture.transform.localPosition;
				texture.height += (int)changeHeight;
				texture.transform.localPosition = new Vector3(textureTempPos.x, textureTempPos.y - (changeHeight/2)-changeCount, textureTempPos.z);
				changeCount += changeHeight;
			}
			else
			{
				Vector3 textureTempPos = texture.transform.localPosition;
				texture.transform.localPosition = new Vector3(textureTempPos.x, textureTempPos.y - changeCount, textureTempPos.z);
			}
		}
	}

	public void SubscriptionDown ()
	{
		// Sends plan id, current course id, page type and test id; the 1008, 1009 and 1011
		// handlers registered in Start show the resulting dialogs.
		NetTest.SaveUserScheme(ParentTestManager.getInstance().currentTest.planID, ParentCourseManage.GetInstance().currentCourse.id, ParentTestManager.getInstance().currentTest.pageType, ParentTestManager.getInstance().currentTest.id);
		UIParentFirstPageManage.isFromSub = true;
		UIparentMoreCoursePage.isFromSub1 = true;
	}

	/**
	 * 预览
	 * */
	public void PlanPreviewDown ()
	{
		// A null method list shows a notice; otherwise planEnter is set to 3 before the plan scene
		// opens.
		if(ParentTestManager.getInstance().methodIDList == null)
		{
			UIParentComfirm.instance.ShowTipsBtn("方案尚未添加，敬请期待", null, "好的", -1f);
		}
		else
		{
			ParentCourseManage.GetInstance().planEnter = 3;
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
		}
	}

	public void FinishDown ()
	{
		//返回列表界面
		if(ParentTestManager.getInstance().testEnter == 0)
		{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestList);
		}
		else if(ParentTestManager.getInstance().testEnter == 2)
		{
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
		}
	}

	/// <summary>
	/// Overload with the event-handler signature so it can be registered for event "8".
	/// </summary>
	public void RefreshUI (string ss, string ee)
	{
		RefreshUI();
	}
}
