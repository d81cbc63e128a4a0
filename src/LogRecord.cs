/*
 * Sends usage and gameplay records to the server path "log/recordLog" over HTTP POST. Each static
 * method builds a new DictionaryList of string pairs that always includes a logtype entry, then
 * hands it to HttpHelper.Post and examines no result. Browsing records (startup, course, method,
 * dialog, page) identify the device by SystemInfo.deviceUniqueIdentifier. Game records instead
 * identify the player by ParentUser's userID, the serial id held by ParentGameManager, and the id
 * of the current method's current game info. So game records depend on that shared singleton state
 * being set before they are called.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Has no fields, so the methods share nothing except the singletons they read and can be called in
/// any order.
/// </summary>
public class LogRecord
{
	//程序开启日志
	public static void appStartLog ()
	{
		// Every method in this class posts to this same relative path, so the server can tell
		// record kinds apart only by the logtype value and the keys present.
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");

		// A new dictionary is built on every call, so parameters from one record never carry over
		// into the next.
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "startup");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		// The && short-circuits, so Length is read only when Name is non-null; with a null or
		// empty name the tel key is left out of the request entirely.
		if (ParentUser.getInstance ().Name != null && ParentUser.getInstance ().Name.Length > 0) {
			parmDic.Add ("tel", ParentUser.getInstance ().Name);
		}	
		// Concatenating with "" turns the value into its default string form, because the
		// dictionary holds only strings.
		parmDic.Add ("isupdatefirststartup", "" + ParentApp.getInstance ().IsUpdateFirstStartUp);
		// Sends the flipped value of isFisrtUse, which is meaningful only for 0 or 1: 0 gives "1"
		// and 1 gives "0", while any other value such as 2 would send "-1".
		parmDic.Add ("isfirststartup", "" + (1 - ParentApp.getInstance ().isFisrtUse));
		// Both trailing arguments are null, and the method returns as soon as the post is issued,
		// so a failed request goes unnoticed here.
		HttpHelper.Post (url, parmDic, null, null); 
	}

	//	Log/recordLog?
	//	logtype=courseList
	//	uid
	//	id=4
	//	==================模块日志
	public static void courseListLog (string courseType)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "courseList");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		// The course type is passed through unchanged as id, with no check on its value.
		parmDic.Add ("id", courseType);
		HttpHelper.Post (url, parmDic, null, null); 
	}

	//	Log/recordLog?
	//	logtype=courseDetail
	//	uid
	//	id=4
	public static void courseDetailLog (string courseID, string name)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "courseDetail");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		parmDic.Add ("id", courseID);
		// Detail records carry a display name next to the id, unlike the list records that precede
		// them.
		parmDic.Add ("name", name);
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	Log/recordLog?
	//	logtype=methodList
	//	uid
	public static void methodListLog ()
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "methodList");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		// Only logtype and the device id are sent; there is no id for a list of methods.
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	/Log/recordLog?
	//	logtype=methodDetail
	//	uid
	//	id=1
	public static void methodDetailLog (string methodId, string name)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "methodDetail");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		parmDic.Add ("id", methodId);
		parmDic.Add ("name", name);
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	//	Log/recordLog?
	//	logtype=dialogList
	//	uid
	//	id=2
	public static void dialogListLog (string id)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "dialogList");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		// As with courses, the caller's id goes straight into the request.
		parmDic.Add ("id", id);
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	Log/recordLog?
	//	logtype=dialogDetail
	//	uid
	//	id=2
	public static void dialogDetailLog (string id, string name)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "dialogDetail");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		parmDic.Add ("id", id);	
		parmDic.Add ("name", name);
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	Log/recordLog?
	//	logtype=pageList
	//	uid
	public static void pageListLog ()
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "pageList");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		// Like methodList, this record carries no id.
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	Log/recordLog?
	//	logtype=pageDetail
	//	uid
	//	id=2
	public static void pageDetailLog (string id, string name)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("logtype", "pageDetail");
		parmDic.Add ("uid", SystemInfo.deviceUniqueIdentifier);
		parmDic.Add ("id", id);	
		// Same shape as the course and method detail records: device id, item id and name.
		parmDic.Add ("name", name);
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//游戏开始
	/***
	* 开始记录游戏日志
	* 
	* logtype=game
	* userid=4
	* serialid=123
	* gameid=1
	*/
	public static void gameStartLog ()
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		// Game records use userid instead of the device uid, so they are keyed to the signed-in
		// user rather than to the hardware.
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		// Walks CurrentMethod and then CurrentGameInfo; if either is null this throws before
		// anything is posted, so a game must be selected before any game log is sent.
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		// Every game record, whatever its type, shares logtype "game" and is told apart only by
		// its extra keys.
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	/*游戏类型1
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*questionid=1
	*answerid=1
	*/
	public static void gameRecordLog_1 (string questionid, string answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		// Type 1 takes question and answer ids already as strings and adds them unchanged.
		parmDic.Add ("questionid", questionid);
		parmDic.Add ("answerid", answerid);
		parmDic.Add ("logtype", "game");	
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	/*游戏类型2
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*questionid=1
	*difficulty=2
	*answerid=1
	*/
	public static void gameRecordLog_2 (int questionid, int difficulty, int answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		// Appending "" turns each int into its decimal string, for example questionid 12 and
		// difficulty 2 become "12" and "2".
		parmDic.Add ("questionid", questionid + "");
		parmDic.Add ("difficulty", "" + difficulty);
		parmDic.Add ("answerid", answerid + "");
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}

	/*游戏类型3
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*questionid=1
	*difficulty=2
	*answerid=1
	*/
	public static void gameRecordLog_3 (int questionid, int difficulty, string answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("questionid", questionid + "");
		parmDic.Add ("difficulty", "" + difficulty);
		// Unlike type 2, the answer id arrives as a string, so it is added without conversion.
		parmDic.Add ("answerid", answerid);
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}

	/*游戏类型4
	*
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*sceneid=1
	*questionid=11
	*answerid=111
	*/
	public static void gameRecordLog_4 (string sceneid, int questionid, int answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		// Scene id is a string while question and answer ids are ints converted by concatenation,
		// for example answerid 111 becomes "111".
		parmDic.Add ("sceneid", sceneid);
		parmDic.Add ("questionid", questionid + "");
		parmDic.Add ("answerid", answerid + "");
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}

	/*游戏类型5
	*
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*questionid=11
	*answerid=111
	*/
	public static void gameRecordLog_5 (int questionid, string answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("questionid", questionid + "");
		// Because C# concatenation treats null as empty, a null answerid is sent here as an empty
		// string rather than causing an error.
		parmDic.Add ("answerid", answerid + "");
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	/*游戏类型6
	*
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*questionid=11
	*answerid=111（可选）
	*/
	public static void gameRecordLog_6 (int questionid, string answerid = null)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("questionid", questionid + "");
		// When answerid is null the key is omitted instead of being sent empty; gameRecordLog_6(3)
		// posts only userid, serialid, gameid, questionid=3 and logtype.
		if (answerid != null) {
			parmDic.Add ("answerid", answerid + "");
		}
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	
	//	游戏类型7
	//	easy: difficulty=1, sceneid, answerid
	//	hard: difficulty=2, sceneid, actiontype
	public static void gameRecordLog_7_easy (string sceneid, string answerid)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("sceneid", sceneid);
		// The easy variant fixes questionid and difficulty at "1" and records the player's answer
		// per scene.
		parmDic.Add ("questionid", "1");
		parmDic.Add ("difficulty", "1");
		parmDic.Add ("answerid", answerid);
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}
	
	/// <summary>
	/// The hard variant sends difficulty "2" and an actiontype in place of answerid, for example
	/// actionType 4 becomes "4"; the "" + sceneid concatenation sends a null scene id as an empty
	/// string.
	/// </summary>
	public static void gameRecordLog_7_hard (string sceneid, int actionType)
	{
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("sceneid", "" + sceneid);
		parmDic.Add ("questionid", "1");
		parmDic.Add ("difficulty", "2");		
		parmDic.Add ("actiontype", "" + actionType);
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}

	/*游戏类型8
	*
	*接口
	*logtype=game
	*userid=4
	*serialid=123
	*gameid=1
	*sceneid=1
	*questionid=11
	*answerid=111
	*/
	public static void gameRecordLog_8 (string sceneid, int questionid, int answerid)
	{
		// Type 8 sends exactly the same keys and conversions as type 4, so the server can tell the
		// two apart only by the gameid read from the current game info.
		string url = ParentHttpTools.CalcNormalHeader ("log/recordLog");
		
		DictionaryList<string, string> parmDic = new DictionaryList<string, string> ();	
		parmDic.Add ("userid", ParentUser.getInstance ().userID);
		parmDic.Add ("serialid", ParentGameManager.getInstance ().gameSerialid);
		parmDic.Add ("gameid", ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id);
		parmDic.Add ("sceneid", sceneid);
		parmDic.Add ("questionid", questionid + "");
		parmDic.Add ("answerid", answerid + "");
		parmDic.Add ("logtype", "game");
		HttpHelper.Post (url, parmDic, null, null); 
	}
}
