/*
 * Lazily created singleton that collects the methods and tests recommended for the day from one
 * JSON object. initTodayCommandFromJson appends to the two lists rather than replacing them, so
 * parsing again adds to the earlier entries. todayCommandShowList is not filled here.
 */
using UnityEngine;

public class ParentTodayCommand
{
	public static ParentTodayCommand instance = null;
	public System.Collections.Generic.List<ParentMethod> todayCommandMethod = new System.Collections.Generic.List<ParentMethod>();
	public System.Collections.Generic.List<ParentTestItem> todayCommandTest = new System.Collections.Generic.List<ParentTestItem>();

	public System.Collections.Generic.List<string> todayCommandShowList = new System.Collections.Generic.List<string>();
	/// <summary>
	/// 只会创建一个对象
	/// </summary>
	/// <returns>The instance.</returns>
	public static ParentTodayCommand GetInstance ()
	{
		if (instance == null) {
			instance = new ParentTodayCommand ();
		}
		return instance;
	}

	//解析json
	public void initTodayCommandFromJson (LitJson.JsonData json)
	{
	
		LitJson.JsonData methodJson= json ["methods"];
		LitJson.JsonData testJson= json ["pageInfos"];

		for (int i = 0; i < methodJson.Count; i++) {

			ParentMethod method = new ParentMethod ();

			method.id = methodJson[i]["id"].ToString();
			method.title = methodJson[i]["title"].ToString();
			method.bgPic = methodJson[i]["bgPic"].ToString();
			todayCommandMethod.Add(method);
		}
		for (int i = 0; i < testJson.Count; i++) {

			ParentTestItem testItem = new ParentTestItem();
			// These test items carry only an id and a name; their questions and results are not
			// loaded here.
			testItem.id = testJson [i]["classifyId"].ToString ();
			testItem.name = testJson [i]["classifyName"].ToString ();
			todayCommandTest.Add(testItem);
		}
	}
			
}
