/*
 * Singleton holding scene names and a back-navigation stack. gotoScene only starts an asynchronous
 * level load; history changes only through pushScene and the pop methods. Pushing any scene in
 * TopSceneArray, the first page included, empties the stack first, so going back never passes it,
 * and popScene falls back to the first page when history runs out. A remembered key scene lets a
 * flow unwind the stack to that point and reload it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParentScenesManager{

	private static ParentScenesManager instance;
		

	/// <summary>
	/// Each value is a level name handed to Application.LoadLevelAsync, so it must match a scene
	/// included in the build.
	/// </summary>
	public static string Scene_StartInfo =  "parentAppStartInfo";
	
	public static string Scene_StartTest =  "parentAppStartTest";
	
	public static string Scene_Login =  "ParentLogin2";
	
	public static string Scene_Problems =  "parentProblems";
	
	public static string Scene_Talk =  "parentTalk";
	
	public static string Scene_TalkResult =  "parentTalkResult";

	public static string Scene_TaskList =  "parentTask";
	
	public static string Scene_TaskCard =  "parentTaskCard";
	
	public static string Scene_TestList =  "parentTestList";
	
	public static string Scene_Test =  "parentTest";
	
	public static string Scene_TestIntro =  "parentTestIntro";
	
	public static string Scene_TestResult =  "parentTestResult";
	
	public static string Scene_UserCenter = "parentUserCenter";
	
	public static string Scene_UserInfo = "parentUserInfo";

	public static string Scene_TalkList = "parentTalkList";

	public static string Scene_Main = "parentMain";
	
	public static string Scene_Training = "parentTraining";
	
	public static string Scene_TrainingInfo = "parentTrainingInfo";

	public static string Scene_Method = "parentMethod";
	public static string Scene_MethodDetail = "parentMethodDetail";

	public static string Scene_My = "parentMy";

	public static string Scene_Plan = "ParentPlan";

	/// <summary>
	/// 游戏 父母类型
	/// </summary>
	public static string Scene_GameFmlx = "parentGame_fmlx";
	
	public static string Scene_GameFmlxResult = "parentGame_fmlx_result";
	
	public static string Scene_GameFmlxResultDetail = "parentGame_fmlx_resultDetail";
	

	/// <summary>
	/// 游戏 为人父母个
	/// </summary>
	public static string Scene_GameWtpgs = "parentGame_wtpgs";
	public static string Scene_GameWtpgsResult = "parentGame_wtpgs_result";
	public static string Scene_GameWtpgsResultDetail = "parentGame_wtpgs_resultDetail";
	public static string Scene_GameWtpgsIntro = "parentGame_wtpgs_intro";


	/// <summary>
	/// 游戏 逆向案例
	/// </summary>
	public static string Scene_GameXnal = "parentGame_xnal";
	public static string Scene_GameXnalResult = "parentGame_xnal_result";
	public static string Scene_GameXnalResultDetail = "parentGame_xnal_resultDetail";

	/// <summary>
	/// 游戏 填空题
	/// </summary>
	public static string Scene_GameTxy = "parentGame_txy";
	public static string Scene_GameTxyList = "parentGame_txy_list";
	public static string Scene_GameTxyResult = "parentGame_txy_result";
	public static string Scene_GameTxyResultDetail = "parentGame_txy_resultDetail";


	/// <summary>
	/// 游戏 忍耐力
	/// </summary>
	public static string Scene_GameRnl = "parentGame_rnl";
	public static string Scene_GameRnlResult = "parentGame_rnl_result";

	/// <summary>
	/// 游戏 我心中的你
	/// </summary>
	public static string Scene_GameWxxIntro = "parentGame_wxx_intro";
	public static string Scene_GameWxx = "parentGame_wxx";
	public static string Scene_GameWxxResult = "parentGame_wxx_result";
	public static string Scene_GameWxxLearn = "parentGame_wxx_learn";

	/// <summary>
	/// 游戏 故事版
	/// </summary>
	public static string Scene_GameGsblList = "parentGame_gsbl_list";
	public static string Scene_GameGsblEasy = "parentGame_gsbl_easy";
	public static string Scene_GameGsblHard = "parentGame_gsbl_hard";

	//=====================================================================================
	public static string Scene_CoursePage = "ParentQualityCourseDerailPage";
	
	public static string Scene_FirstPage = "ParentMainPage";
	
	public static string Scene_infroSet = "parentInforSet";
	
	public static string Scene_ParentPage = "UIParentInfro";
	
	public static string Scene_TrowOrijinPsw = "parentChangeOriginPsw";
	
	public static string Scene_ThroughPhone = "ParentUsePhonePsw";
	
	public static string Scene_ChildPage = "parentBabyInfro";
	
	public static string Scene_Register = "ParentRegister";
	
	public static string Scene_FindPsw = "ParentFindPsw";
	
	public static string Scene_AboutSolriVio = "parentAboutIxtaZa";
	
	public static string Scene_UpdatePsw = "parentUpdatePsw";
	
	public static string Scene_MoreCourse = "ParentMoreCoursepage";
	
	/// <summary>
	/// Static initialisers run in text order, so every name used in these arrays must be declared
	/// above them or it would be null here.
	/// </summary>
	public static string[]outGameSceneArray=new string[]{Scene_TrainingInfo};
	public static string[]inGameSceneArray=new string[]{Scene_TalkList,Scene_Talk,Scene_TalkResult};

	public static string Scene_VipInfo = "parentVipInfo";

	public static string Scene_PlanPreview="parentPlanPriview";


	public static string Scene_TalkListNew = "parentTalkListNew";

	public static string Scene_TalkIntroPage = "parentTalkIntroPage";
	public static string Scene_TalkResultNew = "parentTalkResultNew";
	public static string Scene_TalkNew = "parentTalkNew";
	public static string Scene_TalkAllResult = "parentTalkAllResult";

	public static string Scene_PlanScore = "parentPlanFinishPopOut";
	//======================================================================================

	public Stack<string> scenesStack;

	/// <summary>
	/// Game and test scene names, filled by the constructor; callers query it through
	/// isInNotBackList.
	/// </summary>
	public List<string> notBackList;
	public List<string> gameSceneList;
	public List<string> testSceneList;
	public List<string> topSceneList;
	
	
	private string keyScene;
	private string[] GameSceneArray = new string[] { 
		 
		Scene_GameFmlx,
		Scene_GameWtpgs,
		Scene_GameXnal,
		Scene_GameTxy,
		Scene_GameRnl,
		Scene_GameWxx,
		Scene_GameWxxLearn,
		Scene_GameGsblEasy,
		Scene_GameGsblHard,
		Scene_Talk,
		Scene_TalkNew,

		Scene_TalkIntroPage,
	};

	private string[] TestSceneArray = new string[] { 
		
		Scene_Test,
	};

	/// <summary>
	/// Pushing any of these scenes clears the stack first.
	/// </summary>
	private string[] TopSceneArray = new string[] { 
		Scene_FirstPage,
		Scene_TestList,
		Scene_Method,
		Scene_My,
	};

	private System.DateTime sceneStartTime;

	public ParentScenesManager ()
	{
		scenesStack = new Stack<string> ();
		notBackList=new List<string>();
		gameSceneList=new List<string> (GameSceneArray);
		testSceneList=new List<string>(TestSceneArray);
		// Built once here, so notBackList is all game scenes then the test scene.
		notBackList.AddRange(gameSceneList);
		notBackList.AddRange(testSceneList);
		topSceneList=new List<string>(TopSceneArray);
	}


	
	
	public static ParentScenesManager getInstance ()
	{
		if (instance == null) {
			instance = new ParentScenesManager();
		}
		return instance;
	}
	
	public void gotoScene (string sceneName)
	{
		Debug.Log("sceneName:"+sceneName);
		// Start time for SceneLoaded's elapsed-time measurement; the stack is left untouched.
		sceneStartTime = System.DateTime.Now;
		Application.LoadLevelAsync (sceneName);
	}
	
	public void SceneLoaded ()
	{
		System.DateTime sceneEndTime = System.DateTime.Now;
		System.TimeSpan dt = sceneEndTime - sceneStartTime;
	}

	//将顶部场景出栈
	public void popTopScene (string sceneName)
	{
		// Does nothing unless sceneName is exactly on top.
		if (scenesStack.Count > 0 && scenesStack.Peek () == sceneName) {
			scenesStack.Pop ();
		}
	}
	
	//取栈里面的场景，只有场景在栈里才有意义
	public void popStillScene (string sceneName,bool popbase=true)
	{
		// Pops everything above sceneName, and the scene itself too when popbase is true; a name
		// not on the stack empties it. With C on top of B on top of A, popping to B leaves A, or B
		// over A when popbase is false.
		while (scenesStack.Count > 0 && scenesStack.Peek () != sceneName) {
			scenesStack.Pop ();
		}
		if(popbase&&scenesStack.Count > 0 && scenesStack.Peek ()==sceneName){
			scenesStack.Pop ();
		}
	}
	
	public void pushScene (string s)
	{
		if (s == Scene_FirstPage) {
			scenesStack.Clear ();
		}

		// Top-level scenes, including the first page, start a fresh history, so afterwards the
		// stack holds just s; a scene pushed twice sits on the stack twice.
		if (topSceneList.Contains (s)) {
			scenesStack.Clear ();
		}
		scenesStack.Push (s);
	}

	public void printStack(){
		Debug.Log("+++++++++++++++++++stack+++++++++++++++++++");
		// Stack enumeration runs from the top down.
		foreach(string item in scenesStack) {
			Debug.Log("+++++++++++++++++++"+item);
		}
	}
	
	public string popScene ()
	{
		// The top entry is taken to be the current scene and dropped; the one under it is popped
		// and returned, so it is off the stack until pushed again. With C over B over A it returns
		// B and leaves A; with one or no entries it returns the first page and leaves the stack
		// empty.
		if (scenesStack.Count > 0) {
			scenesStack.Pop ();
		}
		if (scenesStack.Count > 0) {
			string sceneName = scenesStack.Pop ();
			Debug.Log("...sceneName:"+sceneName);
			return sceneName;
		}
		return Scene_FirstPage;
	}
	
	public void setKeyScene (string sceneName)
	{
		// Overwrites any earlier key scene; nothing is pushed.
		keyScene=sceneName;
	}
	
	public void backToKeyScene ()
	{
		// Removes the key scene and everything above it, then forgets it; if no stacked entry
		// equals keyScene, the whole stack is emptied.
		popStillScene (keyScene);
		keyScene=string.Empty;
	}
	
	public bool hasKeyScene(){
		// Null and empty both count as no key scene.
		return keyScene!=string.Empty&&keyScene!=null;
	}

	public string getKeyScene(){
		return keyScene;
	}

	public bool isInNotBackList (string sceneName)
	{
		return notBackList.Contains (sceneName);
	}

	public void clear(){
		// Leaves the key scene in place.
		scenesStack.Clear ();
	}


	public string getTopScene(){
		// Reads without popping; an empty stack reports the first page.
		if (scenesStack.Count > 0) {
			Debug.Log("++++++++++++++++++scene:"+scenesStack.Peek ());
			return scenesStack.Peek ();
		}
		return Scene_FirstPage;
	}

	//跳回keyscene
	public void backToLastKeyScene()
	{
		// Copied first because backToKeyScene clears keyScene; the scene is then loaded but not
		// pushed back.
		string lastkeyScene = keyScene;
		backToKeyScene ();
		gotoScene (lastkeyScene);
	}





}
