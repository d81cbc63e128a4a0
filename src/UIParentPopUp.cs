using UnityEngine;

/// <summary>
/// UI parent pop up.
/// </summary>
public class UIParentPopUp : MonoBehaviour
{

	public UILabel lb_Content;

	public UIScrollView scrollView;

	private Vector3 vecLb = new Vector3 (0f, 0f, 0f);
	// Use this for initialization
	private void Start ()
	{
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable ()
	{
		RefreshUI ();
	}

	private void RefreshUI ()
	{
		// Line-feed handling is written back into the shared demo-class detail, so every later
		// opening runs it on text already processed.
		ParentCourseManage.GetInstance ().currentGoodsCourse.demoClassList.getValueByIndex(UIParentHighQualityCourse.simulateIndex).detail = UIUtil.LineFeedDeal (ParentCourseManage.GetInstance ().currentGoodsCourse.demoClassList.getValueByIndex(UIParentHighQualityCourse.simulateIndex).detail);

		lb_Content.text =ParentCourseManage.GetInstance ().currentGoodsCourse.demoClassList.getValueByIndex(UIParentHighQualityCourse.simulateIndex).detail;

		// Text up to 6 × 192 = 1152 units tall keeps its place; anything taller moves down by half
		// the overflow.
		float dis = lb_Content.localSize.y - 6 * 192;
		if (dis > 0) {
			lb_Content.transform.localPosition = new Vector3 (vecLb.x, vecLb.y - dis / 2f, vecLb.z);
		}

		// Called after the text changes so the scroll view sizes to the new content.
		scrollView.ResetPosition ();
	}

	/// <summary>
	/// Btns the close down.
	/// </summary>
	public void Btn_CloseDown ()
	{
		gameObject.SetActive (false);
	}
}
