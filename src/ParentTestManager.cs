/*
 * Models parent tests and runs one test at a time. ParentTestItem is filled in stages: title
 * fields from a list entry, then its questions, then the subset to answer in currentNeedDoList,
 * and finally the result and advice after the answers are submitted. ParentTestManager is a lazily
 * created singleton that holds every loaded test keyed by id. currentTestId selects one of them,
 * and processIndex, currentQuestion and the first/last checks all read that test's own
 * processIndex and currentNeedDoList. Answers are recorded into progressList, joined into one
 * string, and sent through NetTest.testResult when nextHandle is called on the last question.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ParentTestItem
{
	public string id;
	public string name;
	public string des;
	public string testType;
	public string bgUrl;
	public string imageUrl;
	public string pageType;
	/// <summary>
	/// Keyed by each question's questionNumber, as built by initDetailInfoFromJson.
	/// </summary>
	public DictionaryList<string, ParentTestQuestion> questionList;
	public string[] firstDoQuestionSort;
	public string firstDo;
	/// <summary>
	/// Position within currentNeedDoList. ParentTestManager.processIndex reads and writes this
	/// field, so each test keeps its own place.
	/// </summary>
	public int processIndex;
	public int resultScore;
	public List<ParentTestResultItem> testResultList;
	public List<ParentTestAdviseItem> testAdviseList;
	public string planID;
	public string planName;
	public string resultDes;
	public string isEnd;//是否是计划结束页面
	public string[] dimension;//方案中的维度
	public DictionaryList<string, ParentTestQuestion> currentNeedDoList;//针对方案特殊处理

	public string isTest;

	public ParentTestItem ()
	{
		currentNeedDoList = new DictionaryList<string, ParentTestQuestion> ();
	}

	public void initTitleInfoFromJson (JsonData jsonData)
	{
		id = jsonData ["classifyId"].ToString ();
		name = jsonData ["classifyName"].ToString ();
		des = jsonData ["description"].ToString ();
		testType = jsonData ["type"].ToString ();
		bgUrl = (jsonData ["pic"] == null) ? string.Empty : jsonData ["pic"].ToString ();
		imageUrl = (jsonData ["logo"] == null) ? string.Empty : jsonData ["logo"].ToString ();
		firstDo = (jsonData ["firstDoQuestionSort"] == null) ? string.Empty : jsonData ["firstDoQuestionSort"].ToString ();
		isTest = (jsonData ["isTest"] == null) ? string.Empty : jsonData ["isTest"].ToString ();
		// firstDoQuestionSort is filled only when firstDo is non-empty; a value such as "2,5"
		// gives {"2","5"}. The early return leaves processIndex at whatever value it already had.
		if (firstDo != null && firstDo != string.Empty) {
			firstDoQuestionSort = firstDo.Split (new char[]{ ',' });
		} else {
			return;
		}
		processIndex = 0;
	}

	public void initDetailInfoFromJson (JsonData jsonData)
	{
		// Replaces any earlier questions; each element of the JSON array becomes one question
		// keyed by its sort value.
		questionList = new DictionaryList<string, ParentTestQuestion> ();
		for (int i =0; i<jsonData.Count; i++) {
			ParentTestQuestion question = new ParentTestQuestion ();
			question.initDetailInfoFromJson (jsonData [i]); 
			questionList.Add (question.questionNumber, question);
		}
	}

	/// <summary>
	/// Appends to currentNeedDoList, which is created once in the constructor and not cleared here,
	/// so repeated calls add to what is already there. A null or empty needDo copies every question
	/// in questionList order; otherwise each key is looked up in the given order, so {"3","1"} puts
	/// question 3 before question 1.
	/// </summary>
	public void GetCurrentQuestionList (string[] needDo)
	{
		if (needDo == null || needDo.Length <= 0) {
			for (int i =0; i<questionList.Length(); i++) {
				ParentTestQuestion question = questionList.getValueByIndex (i);
				currentNeedDoList.Add (question.questionNumber, question);
			}
			return;
		}
		for (int i =0; i<needDo.Length; i++) {
			ParentTestQuestion question = questionList.getValue (needDo [i]);
			currentNeedDoList.Add (question.questionNumber, question);
		}
	}

	public void initResultFromJson (JsonData jsonData)
	{
		string resultContent = jsonData ["content"].ToString ();

		// A missing or empty score gives 0, and int.TryParse also leaves 0 when the text is not a
		// whole number.
		if (jsonData ["score"] == null) {
			resultScore = 0;
		} else if (string.IsNullOrEmpty (jsonData ["score"].ToString ())) {
			resultScore = 0;
		} else {
			int.TryParse (jsonData ["score"].ToString (), out resultScore);
		}

		pageType = (jsonData ["pageType"] == null) ? string.Empty : jsonData ["pageType"].ToString ();

		string resultAdvise = jsonData ["advice"].ToString ();

		testResultList = new List<ParentTestResultItem> ();
		testAdviseList = new List<ParentTestAdviseItem> ();

		// Content and advice are each split on "#QWER" with empty pieces dropped; the first piece
		// is the title and the second the content, so "A#QWERB" gives title A and content B. Each
		// list ends up with exactly one item.
		string[] resultStr = resultContent.Split (new String[] { "#QWER" }, StringSplitOptions.RemoveEmptyEntries);
		ParentTestResultItem resultItem = new ParentTestResultItem ();
		resultItem.title = resultStr [0];
		resultItem.content = resultStr [1];
		resultItem.pageType = pageType;
		testResultList.Add (resultItem);

		string[] adviseStr = resultAdvise.Split (new String[] { "#QWER" }, StringSplitOptions.RemoveEmptyEntries);
		ParentTestAdviseItem adviseItem = new ParentTestAdviseItem ();
		adviseItem.title = adviseStr [0];
		adviseItem.content = adviseStr [1];
		testAdviseList.Add (adviseItem);

		resultDes = testResultList [0].title;

		planID = jsonData ["id"].ToString ();
		planName = (jsonData ["name"] == null) ? string.Empty : jsonData ["name"].ToString ();
		isEnd = (jsonData ["isEnd"] == null) ? string.Empty : jsonData ["isEnd"].ToString ();
		// Without a dimension value the method returns here, so methodId is not parsed and the
		// manager's link lists keep their previous values.
		if (jsonData ["dimension"] != null) {
			dimension = jsonData ["dimension"].ToString ().Split (new char[]{ ',' });
		} else {
			return;
		}

		// methodId holds links separated by "||", each written "name:ids" with comma-separated
		// ids; each id may be followed by "_" and "&"-separated "word|color" tags. For
		// "L:5_a|red&b|blue,6" this makes link L with method 5 (tags a and b) and method 6, and
		// adds 5 and 6 to methodIDList. Both lists on the manager singleton are replaced, not
		// merged.
		if (jsonData ["methodId"] != null) {
			ParentTestManager.getInstance().methodIDList = new DictionaryList<string, string>();
			ParentTestManager.getInstance().linkList = new DictionaryList<string, LinkInfo>();
			string[] links = jsonData["methodId"].ToString().Split(new string[]{ "||" }, StringSplitOptions.RemoveEmptyEntries);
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
					ParentTestManager.getInstance().methodIDList.Add(ss[0], ss[0]);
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
				ParentTestManager.getInstance().linkList.Add(link.linkName, link);
			}
		}
	}

	/// <summary>
	/// Reads testAdviseList, which is null until initResultFromJson runs.
	/// </summary>
	public bool hasAdvise {
		get {
			return testAdviseList.Count > 0;
		}
	}

	/// <summary>
	/// resultContent and adviseContent read the single item that initResultFromJson adds to each
	/// list.
	/// </summary>
	public string resultContent {
		get {
			return testResultList [0].content;
		}
	}

	public string adviseContent {
		
		get {
			return testAdviseList [0].content;
		}
	}
}

public class ParentTestManager
{
	private static ParentTestManager instance;

	public int testEnter = 0; //0：从今日指令进入，1：从情景问题进入，2：从家长测试进入
	/// <summary>
	/// Starts at "-1", and initTestTitleFormJson sets it to "0". currentTest looks this key up in
	/// testList, so it must name a loaded test id before anything reads currentTest.
	/// </summary>
	public string currentTestId = "-1";
	public DictionaryList<string, ParentTestItem> testList;
	public DictionaryList<string, string> progressList;
	public string progressStr;
	public float testListPositionChange = 0;
	public DictionaryList<string, ParentTestQuestion> currentQuestionList;

	public DictionaryList<string, string> methodIDList;//通过此方案得到的方法列表
	public DictionaryList<string,LinkInfo> linkList;
	public static ParentTestManager getInstance ()
	{
		if (instance == null) {
			instance = new ParentTestManager ();
		}

		return instance;
	}

	/// <summary>
	/// True once processIndex reaches the last index of currentNeedDoList: with 5 questions, that
	/// is index 4. An empty list gives -1 as the bound, so any index counts as last.
	/// </summary>
	public bool isLastQuestion {
		get {
			if (processIndex < currentTest.currentNeedDoList.Length() - 1) {
				return false;
			}

			return true;
		}
	}

	public bool isFirstQuestion {
		get {
			if (processIndex > 0) {
				return false;
			}
			return true;
		}
	}

	public ParentTestItem currentTest {
		get {
			return testList.getValue (currentTestId);
		}
	}

	public ParentTestQuestion currentQuestion {
		get {
			return currentTest.currentNeedDoList.getValueByIndex (processIndex);
		}
	}

	public int processIndex {
		get {
			return currentTest.processIndex;
		}

		set {
			currentTest.processIndex = value;
		}
	}

	/// <summary>
	/// Resets the current test's index and starts a fresh answer record. setProgress needs
	/// progressList, so this must run before any answers are recorded.
	/// </summary>
	public void initTest ()
	{
		processIndex = 0;
		progressList = new DictionaryList<string, string> ();
	}

	public void initTestTitleFormJson (JsonData jsonData)
	{
		// Rebuilds testList from the array, with each entry keyed by its classifyId.
		testList = new DictionaryList<string, ParentTestItem> ();
		for (int i = 0; i < jsonData.Count; i++)
		{
			ParentTestItem test = new ParentTestItem();
			test.initTitleInfoFromJson(jsonData[i]);
			testList.Add(test.id, test);
		}
		currentTestId = "0";
	}

	public void initTestDetailFormJson (JsonData jsonData)
	{
		currentTest.initDetailInfoFromJson (jsonData);
	}

	public void initTestResultFormJson (JsonData jsonData)
	{
		currentTest.initResultFromJson (jsonData);
	}

	private void nextQuestion ()
	{
		processIndex ++;
	}

	private void preQuestion ()
	{
		processIndex --;
	}

	/// <summary>
	/// On the last question the index is not advanced; the test id and the joined answers are
	/// submitted instead.
	/// </summary>
	public void nextHandle ()
	{
		if (isLastQuestion) {
			NetTest.testResult (getInstance ().currentTest.id, getProgressContent ());
		} else {
			nextQuestion ();
		}
	}

	public void preHandle ()
	{
		if (!isFirstQuestion) {
			preQuestion ();
		}
	}

	public void setProgress (string questionId, string choiseId)
	{
		progressList.Add (questionId, choiseId);
	}

	/// <summary>
	/// Joins the entries in insertion order as "question:choice" pairs separated by "|" and drops
	/// the final separator, so {(3,7),(4,9)} gives "3:7|4:9". No entries give an empty string. The
	/// result is also kept in progressStr.
	/// </summary>
	public string getProgressContent ()
	{
		string progress = string.Empty;
		for (int i =0; i<progressList.Length(); i++) {
			progress = progress + progressList.keyList [i] + ":" + progressList.getValueByIndex (i) + "|";
		}
		if (progress.Length >= 1) {
			progress = progress.Substring (0, progress.Length - 1);
		}
		progressStr = progress;
		return progress;
	}
}
