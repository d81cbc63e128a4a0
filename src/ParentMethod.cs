/*
 * Models parenting methods parsed from JSON, plus a manager that holds them and routes the user
 * into them. ParentMethodManager.InitMethodList builds every ParentMethod and selects the first
 * one as current. InitGameListFromJson then adds game entries to that current method and opens the
 * first locked game. A method's type string ("1" games, "2" link, "3" multi-dialogue task, "4"
 * test) decides what InitMethodFromJson keeps from learnAndUse and which scene
 * PlanGoMethodDetailByType opens. CurrentMethodIsFinish reports completion, reading plan state
 * from ParentCourseManage and UIParentPlanItem.
 */
using UnityEngine;
using LitJson;

public class ParentMethod
{
	/// <summary>
	/// Game states as the method detail page names them; the same values as GameState.
	/// </summary>
	public static class GameStatusType
	{
		public const GameState NotExist = GameState.NotExist;
	}

	public static  ParentMethod instance=null;
	public static  ParentMethod GetInstance()
	{
		if (instance == null) {
			instance=new ParentMethod();
		}
		return instance;
	}
    public string id;
	public string title ;
	public string subTitle;
    public string detail;
	public DictionaryList<string,ParentGameInfo> learnAndUse;
	public DictionaryList<int,ParentTalkInfo> talkList;
	public DictionaryList<string,Talk.ParentTalkBaseData> talkMsgList;
	public string type;
	public string bgPic;
	public string pic;
	public string url=string.Empty;
	public int currentGameIndex;
	/// <summary>
	/// Resolves the game by position, so it follows currentGameIndex as nextGame advances it, not
	/// the ID.
	/// </summary>
	public ParentGameInfo CurrentGameInfo{get{ return learnAndUse.getValueByIndex(currentGameIndex);}}

	private string currentGameID;
	/// <summary>
	/// Setting the ID also moves the index to that key's position in learnAndUse. An ID not in the
	/// list gives IndexOf's -1.
	/// </summary>
	public string CurrentGameID{get{return currentGameID;}set{currentGameID=value; currentGameIndex=learnAndUse.keyList.IndexOf(currentGameID);}}


    public string showStatus;


	
	public string htmlContent;

    public string isShowDialogue;
    public DictionaryList<string, string> buttonList;
    public string[] talkIds;   //任务多次对话   ID集合
    public string everyTalkIds;//任务多次对话   json中取得的ID数据串
    public string testId;  //type==4 时，测试id；


	/// <summary>
	/// Fields missing from the JSON become empty strings, except showStatus, which defaults to
	/// "true". The three collections are recreated on every call, so a method can be re-parsed
	/// without keeping old entries.
	/// </summary>
	public void InitMethodFromJson(JsonData jsonData){
		id=jsonData["id"]==null?string.Empty:jsonData["id"].ToString();
		title=jsonData["title"]==null?string.Empty:jsonData["title"].ToString();
		subTitle=jsonData["subTitle"]==null?string.Empty:jsonData["subTitle"].ToString();
		bgPic=jsonData["bgPic"]==null?string.Empty:jsonData["bgPic"].ToString();
		pic=jsonData["pic"]==null?string.Empty:jsonData["pic"].ToString();
		type=jsonData["type"]==null?string.Empty:jsonData["type"].ToString();
		detail=jsonData["detail"]==null?string.Empty:jsonData["detail"].ToString();
        isShowDialogue = jsonData["isShowDialogue"] == null ? string.Empty : jsonData["isShowDialogue"].ToString();
        string strButtonList = jsonData["buttonMsg"] == null ? string.Empty : jsonData["buttonMsg"].ToString();
        if (strButtonList != string.Empty)
        {
            // The format is "label:target|label:target". For example, "Yes:2|No:3" stores key "2"
            // with value "Yes" and key "3" with value "No". A segment without a colon throws
            // IndexOutOfRangeException.
            string[] allButton = strButtonList.Split('|');
            buttonList = new DictionaryList<string, string>();
            for (int i = 0; i < allButton.Length; i++)
            {
                string[] buttonMsg = allButton[i].Split(':');
                string buttonMessage = buttonMsg[0];
                string nextMessage = buttonMsg[1];
                buttonList.Add(nextMessage, buttonMessage);
            }

        }

		learnAndUse=new DictionaryList<string, ParentGameInfo>();
		talkList=new DictionaryList<int, ParentTalkInfo>();
		talkMsgList=new DictionaryList<string, Talk.ParentTalkBaseData>();
		// Only this switch reads learnAndUse, and its meaning depends on type. An unknown type
		// leaves url, talkIds and testId untouched.
		switch(type){
		case "1":
			{
				// "g1,g2" creates two ParentGameInfo entries that hold only their IDs, kept in
				// list order. Here a missing learnAndUse is not mapped to an empty string.
				string learnAndGame=jsonData["learnAndUse"].ToString();
				string[] game=learnAndGame.Split(',');
				for(int i=0;i<game.Length;i++){
					ParentGameInfo newInfo= new ParentGameInfo();
					newInfo.id=game[i];
					learnAndUse.Add(newInfo.id,newInfo);
				}
			}
			break;
		case "2":
			url=jsonData["learnAndUse"].ToString();
			break;
        case "3":
            everyTalkIds = jsonData["learnAndUse"] == null ? string.Empty : jsonData["learnAndUse"].ToString();
            // An empty string still splits into one empty element. talkIds.Length is then 1, which
            // PlanGoMethodDetailByType treats as a free dialogue.
            talkIds = everyTalkIds.Split(',');
            break;
		case "4":
			testId=jsonData["learnAndUse"]==null?string.Empty:jsonData["learnAndUse"].ToString();
			break;
		}
		
		
		showStatus=jsonData["showStatus"]==null?"true":jsonData["showStatus"].ToString();
		currentGameID=null;
	}
	
	/// <summary>
	/// Stops at the last game. With three games the index goes 0, 1, 2 and then stays at 2.
	/// </summary>
	public void nextGame(){
		if (!isLastGame()){
			currentGameIndex++;
		}
	}
	
	public bool isLastGame(){
		// With an empty list, Length()-1 is -1, so any index of 0 or more already counts as last.
		if (currentGameIndex >= learnAndUse.Length()-1){
			return true;
		}
		return false;
	}

}

public class ParentMethodManager
{
	private static ParentMethodManager instance;
	public DictionaryList<string,ParentMethod> methodList=new DictionaryList<string, ParentMethod>();
	public string currentMethodID;
	/// <summary>
	/// Looks up by currentMethodID, which InitMethodList sets to the first parsed method.
	/// </summary>
	public ParentMethod CurrentMethod{get{return methodList.getValue(currentMethodID);}}
	/// <summary>
	/// 0 means the method was entered without a plan scheme. CurrentMethodIsFinish then saves the
	/// method alone.
	/// </summary>
	public int methodEnter;
	public float methodPositionChange;
    ParentMethod method;

	public static  ParentMethodManager getInstance()
	{
		if (instance == null) {
			instance=new ParentMethodManager();
		}
		return instance;
	}
	
	/// <summary>
	/// Must run after InitMethodList, because every game is added to CurrentMethod.
	/// </summary>
	public void InitGameListFromJson(JsonData args){
		for(int i=0;i<args.Count;i++){
			ParentGameInfo tempInfo=new ParentGameInfo();
			tempInfo.id=args[i]["id"].ToString();
			tempInfo.name=args[i]["name"].ToString();
			// Status "0" maps to Lock, and any other value maps to Over.
			if(args[i]["status"].ToString()=="0"){
				tempInfo.status=GameState.Lock;
			}else{
				tempInfo.status=GameState.Over;
			}
			
			tempInfo.description=args[i]["description"].ToString();
			tempInfo.type=args[i]["type"].ToString();
			tempInfo.pic=args[i]["pic"]==null?string.Empty:args[i]["pic"].ToString();
			tempInfo.dialogue_id = args[i]["dialogue_id"] == null?string.Empty:args[i]["dialogue_id"].ToString();
            tempInfo.isShowDialogue = args[i]["isShowDialogue"] == null ? string.Empty : args[i]["isShowDialogue"].ToString();
	        tempInfo.buttonMsg= args[i]["buttonMsg"] == null ? string.Empty : args[i]["buttonMsg"].ToString();
            CurrentMethod.learnAndUse.Add(tempInfo.id, tempInfo);
		}
		// Only the first locked game becomes Start. For example, statuses 1,1,0,0 give Over, Over,
		// Start, Lock.
		for(int i=0;i<CurrentMethod.learnAndUse.Length();i++){
			if(CurrentMethod.learnAndUse.getValueByIndex(i).status==GameState.Lock){
				CurrentMethod.learnAndUse.getValueByIndex(i).status=GameState.Start;
				break;
			}
		}
	}

	/// <summary>
	/// Replaces all methods and expects a non-empty array, because the first entry becomes current.
	/// </summary>
	public void InitMethodList(JsonData jsonData){
		methodList=new DictionaryList<string, ParentMethod>();
		for(int i=0, c=jsonData.Count;i<c;i++){
			ParentMethod newMethod=new ParentMethod();
			newMethod.InitMethodFromJson(jsonData[i]);
			methodList.Add(newMethod.id,newMethod);
		}
		currentMethodID=methodList.getValueByIndex(0).id;
	}

	public void CurrentMethodIsFinish()
	{

		// Plan branch: applies when a plan is selected and its status is "0".
		if (!string.IsNullOrEmpty(ParentCourseManage.instance.currentPlanUuid) && ParentCourseManage.GetInstance().CurrentPlan.status == "0") //方案
	    {
	        // touchIndex is zero-based, so with dayCount 7, touching day index 6 marks the plan
	        // finished.
	        if (ParentCourseManage.GetInstance().CurrentPlan != null &&
	            UIParentPlanItem.touchIndex + 1 ==
	            ParentCourseManage.GetInstance().CurrentPlan.dayCount)
	        {
	            ParentCourseManage.GetInstance().currentPlanIsFinish = true;
	        }
	        // A method counts as done after its last game, or at once for link and dialogue types.
	        if (CurrentMethod.isLastGame() || CurrentMethod.type == "2" || CurrentMethod.type == "3")
	        {
	            if (methodEnter == 0)
	            {
	                //无schemeId
	                NetTest.SaveUserMethod(currentMethodID);
	            }
	            else if ((ParentCourseManage.GetInstance().CurrentPlan.currentDayIndex - 1) == UIParentPlanItem.touchIndex) //方案补做
	            {
	                NetTest.UpdateUserScheme(ParentCourseManage.GetInstance().CurrentPlan.id, currentMethodID,ParentCourseManage.GetInstance().CurrentPlan.schemeFrom);
	            }
	            else if (CurrentMethod.type == "2") //URL jump Sobet页面
	            {
	                CommonUtil.gotoWebView(CurrentMethod.url);
	            }
	        }
	    }
	    else  if (CurrentMethod.type == "2") //URL jump Sobet页面
	    {
	        CommonUtil.gotoWebView(CurrentMethod.url);
	    }
	}

    /// <summary>
    /// The link path finishes CurrentMethod, which is chosen by currentMethodID, not the argument.
    /// The caller therefore has to select the method before calling.
    /// </summary>
    public void PlanGoMethodDetailByType(ParentMethod method)
    {
        this.method = method;
        if (method.type == "2")  ////链接
        {
            getInstance().CurrentMethodIsFinish();
            UIParentFirstPageManage.isDoPlan = true;
            UIparentMoreCoursePage.isHaveDoPlan = true;
            
        }
        else if (method.type == "1")  //游戏
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
        }
        else if (method.type == "3")  //任务多次对话
        {
            // Records the calling scene as the return point before any talk scene or login prompt
            // opens.
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
            if (method.talkIds.Length>1)//任务多次对话   多脚本
            {
                // With several scripts, "0" first requires login and the intro page. Any other
                // value goes straight to the talk list.
                if (method.isShowDialogue == "0")
                {
                    if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
                    {
                        UIParentComfirm.instance.ShowComfirm("获得更专业的内容服务需先登录，\r\n是否登录？", null, GoLogin, "暂不登录", "立即登录");
                    }
                    else
                    {
                        UIParentTalkIntro.fromType = 1;
                        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                    }
                }
                else
                {
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkListNew);
                }
            }
            else //自由对话
            {
                if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
                {
                    UIParentComfirm.instance.ShowComfirm("获得更专业的内容服务需先登录，\r\n是否登录？", null, GoLogin, "暂不登录", "立即登录");
                }
                else
                {
                    UIParentTalkIntro.fromType = 1;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }

            }
        }
        else if (method.type == "4")  //mbti测试
        {

            // The test ID must be set before the intro scene opens, since that scene reads it from
            // ParentTestManager.
            ParentTestManager.getInstance().currentTestId = method.testId;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
        }

    }
    /// <summary>
    /// Callback for "立即登录": records the current scene as the return point and opens login.
    /// </summary>
    private void GoLogin()
    {
        ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
    }

}
