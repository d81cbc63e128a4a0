using UnityEngine;
using LitJson;
//家长版相关课程的滚动元素脚本
public class UIParentRelatedCourseItem : MonoBehaviour {

	private int index;

	private UIButton uiButton;

	public UILabel titleLabel;

	private ParentQualityCourse courseData;
	// Use this for initialization
	void Start () {
	
		uiButton = GetComponent<UIButton>();

		UIEventListener.Get(gameObject).onClick = gotoDetaiScene;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 根据索引刷新数据
	/// </summary>
	private void Refresh(){

		// Titles over 15 characters show the first 15 plus dots.
		if(courseData.title.Length>15){
			titleLabel.text = courseData.title.Substring(0,15)+".....";
		}else{
			titleLabel.text = courseData.title;
		}

	}
	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="_data">ParentQualityCourse</param>
	public void SetContent(int _index,ParentQualityCourse _data)
	{
		index = _index;
		courseData = _data;
		Refresh();
	}

	public  void  gotoDetaiScene(GameObject go)
	{
		//设置课程id缓存
		ParentCourseManage.GetInstance().currentCourseId = courseData.id;
		//跳转到详情页面
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_CoursePage);
	}
}
