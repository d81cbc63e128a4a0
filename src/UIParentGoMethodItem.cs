/*
 * Shows one method name as an entry that grows when the name runs past two lines, and opens that
 * method's detail page when tapped.
 */
using UnityEngine;

public class UIParentGoMethodItem : MonoBehaviour {

	/// <summary>
	/// 方法名Label
	/// </summary>
	public UILabel lb_MethodName;
	/// <summary>
	/// 背景UITexture
	/// </summary>
	public UITexture texture_Bg;
	/// <summary>
	/// 对应方法ID
	/// </summary>
	string methodID ;

	public void SetContent(string methodName,string methodID){
		lb_MethodName.text = methodName;
		// Height beyond two lines of text. With fontSize 30, spacingY 4 and a 102-high label,
		// delta is 102 - 68 = 34. The label and background move down 17, the background grows by
		// 34, and the shared UIParentHighQualityCourse.strategyWidgetY drops by 34.
		float delta = lb_MethodName.localSize.y - 2*(lb_MethodName.fontSize + lb_MethodName.spacingY); 
		if(delta>0)
		{
			Vector3 pos = lb_MethodName.transform.localPosition;
			lb_MethodName.transform.localPosition = new Vector3(pos.x,pos.y - delta/2,pos.z);
			texture_Bg.height += (int)delta;
			Vector3 pos1 = texture_Bg.transform.localPosition;
			texture_Bg.transform.localPosition = new Vector3(pos1.x,pos1.y - delta/2,pos1.z);
			UIParentHighQualityCourse.strategyWidgetY -= delta;
		}
		
		
		this.methodID = methodID;
	}

	/// <summary>
	/// 点击按钮进入对应方法界面
	/// </summary>
	public void Btn_GoMethodDown(){
		// Stores this entry's id, then passes CurrentMethod to the detail call.
		ParentMethodManager.getInstance ().currentMethodID = methodID;
		ParentMethodManager.getInstance ().PlanGoMethodDetailByType (ParentMethodManager.getInstance().CurrentMethod);
	}
}
