using UnityEngine;

/// <summary>
/// UI parent simulate class item.
/// </summary>
public class UIParentSimulateClassItem : MonoBehaviour
{
	public GameObject popUp;
	/// <summary>
	/// The lb_ option.
	/// </summary>
	public UILabel lb_Option;

	private int index;
	/// <summary>
	/// Options up to two lines fit the row; extra height beyond that moves the shared itemY down.
	/// </summary>
	private static int lineCount=2;
	// Use this for initialization
	public void SetContent (string option, int index)
	{
		this.index = index;
		lb_Option.text = UIUtil.LabelTextBold (option);
		float dis = lb_Option.localSize.y - ((lineCount *lb_Option.fontSize)+(lineCount * lb_Option.spacingY));
		if (dis > 0) {
			UIParentHighQualityCourse.itemY -= dis;
		}
	}

	public void GoResolveDown ()
	{
		// Written before the popup turns on because UIParentPopUp reads simulateIndex in OnEnable.
		UIParentHighQualityCourse.simulateIndex = index;
		popUp.SetActive (true);
	}
}
