using UnityEngine;

/// <summary>
/// UI parent plan preview item.
/// </summary>
public class UIParentPlanPreviewItem : MonoBehaviour
{

	/// <summary>
	/// The lb_ step.
	/// </summary>
	public UILabel lb_Step;
	/// <summary>
	/// The lb_ method name.
	/// </summary>
	public UILabel lb_MethodName;

	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="methodName">Method name.</param>
	public void SetContent (int index, string methodName)
	{
		// Unlike UIParentPlanItem, index is shown unchanged, so callers pass a 1-based step
		// number.
		lb_Step.text = UIUtil.LabelTextBold ("Step  " + index);
		lb_MethodName.text = methodName;
	}
}
