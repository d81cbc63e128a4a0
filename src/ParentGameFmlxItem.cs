/*
 * One parent-type game question, filled from a comma-separated row or a LitJson object.
 */
using UnityEngine;
using LitJson;

public class ParentGameFmlxItem
{
	public int index;
	public string id;
	public string content;
	public string tipsYes;
	public string tipsNo;

	public ParentGameFmlxItem(){

	}

	public void initFromStr(string str){
		string[] ss = str.Split (',');
		id = ss [0];
		content = ss [1];
		// Row columns run id, content, negative tip, positive tip, hence the 3/2 swap.
		tipsYes = ss [3];
		tipsNo = ss [2];
	}

	public  void initFromJson(JsonData data){

		id=data["id"].ToString();
		content=data["name"].ToString();
		tipsYes=data["positiveResolve"].ToString();
		tipsNo=data["negativeResolve"].ToString();
	}


}
