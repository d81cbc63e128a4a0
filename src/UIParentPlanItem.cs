/*
 * Renders one step row of the plan list and opens that step's detail page. SetContent picks one of
 * three looks by comparing the 0-based index with plan.currentDayIndex - 1. Earlier steps get the
 * finished badge and the matching step gets the in-progress badge. Later steps get the lock badge
 * and the second title label, and their detail button is hidden. GotoMethodDetailDown saves the
 * list panel's y, which UIParentPlan.RefreshList uses to restore the scroll position.
 */
using UnityEngine;

/// <summary>
/// UI parent plan item.
/// </summary>
public class UIParentPlanItem : MonoBehaviour
{

	/// <summary>
	/// The lb_ method name 1.
	/// </summary>
	public UILabel lb_MethodName1;
	/// <summary>
	/// The lb_ method name 2.
	/// </summary>
	public UILabel lb_MethodName2;
	/// <summary>
	/// The spr_ ste p_ finish.
	/// </summary>
	public UISprite spr_Step_Finish;
	/// <summary>
	/// The spr_ ste p_ is do.
	/// </summary>
	public UISprite spr_Step_IsDo;
	/// <summary>
	/// The spr_ ste p_ lock.
	/// </summary>
	public UISprite spr_Step_Lock;
	private ParentsPlan plan;
	private ParentMethod method;

	public UISprite spr_Go;
	public UIButton btn_GotoMethodDetail;
	//记录当前Item的索引
	private int index=0;

	/// <summary>
	/// Index of the last tapped row; -1 until a tap. Being static, it outlives the row.
	/// </summary>
	public static int touchIndex=-1;
	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="plan">Plan.</param>
	/// <param name="index">Index.</param>
	public void SetContent (ParentsPlan plan, int index)
	{
		this.plan = plan;
		this.index = index;
		method = plan.methodList [index];

		// Example with currentDayIndex 3: indices 0 and 1 are finished, 2 is in progress, and 3
		// and up are locked. Labels show index + 1.
		if (index < plan.currentDayIndex - 1) {
			spr_Step_Finish.gameObject.SetActive (true);
			spr_Step_Finish.transform.FindChild ("lb_Step").GetComponent<UILabel> ().text = UIUtil.LabelTextBold ("Step  " + (index + 1));
			spr_Step_IsDo.gameObject.SetActive (false);
			spr_Step_Lock.gameObject.SetActive (false);
			lb_MethodName1.gameObject.SetActive (true);
			lb_MethodName1.text = method.title;
			// A title taller than one line raises the badge by half the excess height, keeping it
			// centred beside the text.
			float dis = lb_MethodName1.localSize.y - (1 * (lb_MethodName1.fontSize + lb_MethodName1.spacingY));
			if (dis > 0) {
				Vector3 v=spr_Step_Finish.transform.localPosition;
				spr_Step_Finish.transform.localPosition = new Vector3 (v.x, v.y + (dis / 2f), v.z);
			}
			lb_MethodName2.gameObject.SetActive (false);
			spr_Go.gameObject.SetActive (false);
			btn_GotoMethodDetail.gameObject.SetActive (true);

		} else if (index == plan.currentDayIndex - 1) {
			spr_Step_Finish.gameObject.SetActive (false);
			spr_Step_IsDo.gameObject.SetActive (true);
			spr_Step_IsDo.transform.FindChild ("lb_Step").GetComponent<UILabel> ().text = UIUtil.LabelTextBold ("Step  " + (index + 1));
			spr_Step_Lock.gameObject.SetActive (false);
			lb_MethodName1.gameObject.SetActive (true);
			lb_MethodName1.text = method.title;
			float dis = lb_MethodName1.localSize.y - (1* (lb_MethodName1.fontSize + lb_MethodName1.spacingY));
			if (dis > 0) {
				Vector3 v=spr_Step_IsDo.transform.localPosition;
				spr_Step_IsDo.transform.localPosition = new Vector3 (v.x, v.y + (dis / 2f), v.z);
			}
			lb_MethodName2.gameObject.SetActive (false);
			spr_Go.gameObject.SetActive (false);
			btn_GotoMethodDetail.gameObject.SetActive (true);

		} else {
			spr_Step_Finish.gameObject.SetActive (false);
			spr_Step_IsDo.gameObject.SetActive (false);
			spr_Step_Lock.gameObject.SetActive (true);
			spr_Step_Lock.transform.FindChild ("lb_Step").GetComponent<UILabel> ().text = UIUtil.LabelTextBold ("Step  " + (index + 1));
			lb_MethodName1.gameObject.SetActive (false);
			lb_MethodName2.gameObject.SetActive (true);
			lb_MethodName2.text = method.title;
			float dis = lb_MethodName2.localSize.y - (1 * (lb_MethodName2.fontSize + lb_MethodName2.spacingY));
			if (dis > 0) {
				Vector3 v=spr_Step_Lock.transform.localPosition;
				spr_Step_Lock.transform.localPosition = new Vector3 (v.x, v.y + (dis / 2f), v.z);
			}
			spr_Go.gameObject.SetActive (true);
			btn_GotoMethodDetail.gameObject.SetActive (false);
		}
	}










	/// <summary>
	/// 跳转至方案详情中的方法详情页面，并传入选择的指定方案特征 ID
	/// </summary>
	public void GotoMethodDetailDown ()
	{
		touchIndex = index;
		// Saved before leaving; UIParentPlan.RefreshList moves linkList back to this y.
		ParentCourseManage.GetInstance().planListPositionChange = GameObject.Find ("Panel_ScuscriptionList").GetComponent<UIPanel> ().transform.localPosition.y; 
		// methodEnter and currentMethodID are set before PlanGoMethodDetailByType is called.
		ParentMethodManager.getInstance().methodEnter=1;
		ParentMethodManager.getInstance().currentMethodID = method.id;
		ParentMethodManager.getInstance().PlanGoMethodDetailByType(method);

	}
}
