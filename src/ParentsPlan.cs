/*
 * One plan the user follows, built from JSON. InitMyCourseFromJson reads the ids and day progress
 * and parses needDo into links of methods with tags. It then resolves the method ids through the
 * ParentMethodManager singleton into methodList and currentMethod, and records the plan's
 * createTime in dateList, which is static and therefore shared by every plan. InitScoreFromJson
 * separately fills the dimension scores and their dates, and courseInfo resolves courseId through
 * ParentCourseManage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ParentsPlan{

	public string flagID;
	public string id;
	public string uuid;
	public string courseId;
	public int dayCount; //天数
	public int currentDayIndex;
	public string currentMethodIsFinish;
	public DictionaryList<string, LinkInfo> linkList;
	/// <summary>
	/// key = schemeId value= string list 日期
	/// </summary>
	public static DictionaryList<string, List<string>> dateList;
	public string schemeFrom; //方案开始行进类型：1=方案后效果测试之后 2=方案后干扰出现之后

	public string needDoFormate;
	public string courseTitle;
	public string fromType;
	public string status;
	public string planName;
	public string toadyMethodStatus;
	public List<ParentMethod> methodList = new List<ParentMethod>();
	public ParentMethod currentMethod = new ParentMethod();
	public DictionaryList<string,string> methodIDList;
	public string[] temp1;
	/// <summary>
	/// Holds the comma-separated pieces of haveDone. The temp declared inside the needDo loop is a
	/// separate local that hides this field, so the field keeps those pieces.
	/// </summary>
	public string[] temp; 
	/// <summary>
	/// 日推方法id
	/// </summary>
	public string methodID;
	/// <summary>
	/// 计划方案维度
	/// </summary>
	public string[] planScores;
	/// <summary>
	/// 方案日期
	/// </summary>
	public string[] planDates;

	public ParentsPlan(){
	}


	public ParentQualityCourse courseInfo {
		get {
			return ParentCourseManage.GetInstance ().BeforeSixQualityCourse.getValue (courseId);
		
		}
	}

	public void InitMyCourseFromJson(JsonData json)
	{
		flagID = json ["id"].ToString ();
		id = json["schemeId"].ToString();
		uuid = json ["uuid"].ToString ();
		schemeFrom=json["schemeFrom"]==null?string.Empty:json["schemeFrom"].ToString();
		//已完成的次数
		if (json ["haveDone"] == null) {
			currentDayIndex = 1;
		} else {
			temp =json["haveDone"].ToString().Split(new char[]{ ',' });
			// The day index is one past the number of finished entries: "4,9" gives 3, and a
			// missing haveDone gives 1.
			currentDayIndex = temp.Length+1; 
		}

		//needdo是工具的
		if (json ["needDo"] == null) {
			dayCount = 0;
		} else {
			methodIDList = new DictionaryList<string, string> ();
			linkList = new DictionaryList<string, LinkInfo> ();
			// Uses the same link format as methodId in ParentTestItem, but the results are stored
			// on this plan, and dayCount is the number of method ids added.
			string[] links = json["needDo"].ToString().Split(new string[]{ "||" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < links.Length; i++)
			{
				LinkInfo link = new LinkInfo();
				string[] temp = links[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				link.linkName = temp[0];
				string[] str = temp[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				for (int j = 0; j < str.Length; j++)
				{
					MethodWithTagInfo methodWithTag = new MethodWithTagInfo();
					string[] ss = str[j].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
					methodIDList.Add(ss[0], ss[0]);
					methodWithTag.methodID = ss[0];
					if (ss.Length > 1)
					{
						string[] tag = ss[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string ts in tag)
						{
							TagInfo info = new TagInfo();
							string[] aaa = ts.Split(new char[] { '|' });
							info.word = aaa[0];
							info.color = aaa[1];
							methodWithTag.tagList.Add(info.word, info);
						}
					}
					link.methodList.Add(methodWithTag.methodID, methodWithTag);
				}
				linkList.Add(link.linkName, link);
			}
			dayCount = methodIDList.Length(); 
		}


		// Runs only when needDo was present. methodList is appended to, not reset. An id the
		// manager lacks logs an error and falls back to the manager's first method, and nothing is
		// added while the manager's list is empty.
		for (int i = 0; methodIDList != null && i < methodIDList.Length (); i++) {
			ParentMethod mythod=new ParentMethod();
			if (ParentMethodManager.getInstance ().methodList.Length ()>0) {
				if (ParentMethodManager.getInstance ().methodList.keyList.Contains(methodIDList.getValueByIndex(i))) {
					mythod = ParentMethodManager.getInstance ().methodList.getValue (methodIDList.getValueByIndex(i));
				} else {
					UnityEngine.Debug.LogError("方法列表中不存在键值为："+methodIDList.getValueByIndex(i)+"的数据");
					mythod = ParentMethodManager.getInstance().methodList.getValueByIndex(0);
				}
				methodList.Add (mythod);
			}
		}
		
		courseId = json ["courseId"].ToString ();
		courseTitle = json ["courseTitle"]==null?string.Empty:json ["courseTitle"].ToString ();
		fromType = json ["fromType"]==null?string.Empty:json ["fromType"].ToString ();
		planName = json ["name"]==null?string.Empty:json ["name"].ToString ();
		status = json ["status"]==null?string.Empty:json ["status"].ToString ();
		toadyMethodStatus = json ["toadyMethodStatus"]==null?string.Empty:json ["toadyMethodStatus"].ToString ();
		methodID = json ["methodId"]==null?string.Empty:json ["methodId"].ToString ();
		// An empty methodId leaves currentMethod null, and an unknown one falls back to the
		// manager's first method.
		if (string.IsNullOrEmpty (methodID)) {
			currentMethod = null;
		} else if(ParentMethodManager.getInstance ().methodList.keyList.Contains(methodID)){
			currentMethod = ParentMethodManager.getInstance ().methodList.getValue (methodID);
		} else {
			currentMethod = ParentMethodManager.getInstance().methodList.getValueByIndex(0);
		}

		if (json ["createTime"] != null) {
			string date = json ["createTime"].ToString ();
			// Dates accumulate per schemeId in call order, so parsing several records of the same
			// scheme collects all their dates under one key.
			if (dateList.ContainsKey (id)) {
				dateList.getValue (id).Add (date);
			} else {
				List<string> dates = new List<string> ();
				dates.Add (date);
				dateList.Add (id, dates);
			}
		}
	
	}

	public void InitScoreFromJson(JsonData jsonData)
	{
		//schemeScore  维度
		planScores = jsonData ["schemeScore"] == null ? null : jsonData ["schemeScore"].ToString ().Split (new char[]{ '|' }, StringSplitOptions.RemoveEmptyEntries);
		// Scores drop empty pieces when split on "|" but dates keep them, so the two arrays can
		// differ in length for the same record.
		planDates=jsonData["createTime"]==null?null:jsonData["createTime"].ToString().Split(new char[]{'|'});

	}
		
}
