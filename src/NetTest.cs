/*
 * Each server call is a pair of methods. A public request method gets the URL from
 * ParentHttpTools.CalcNormalHeader and fills a DictionaryList of string parameters. It hands both
 * to HttpHelper.Post with a private callback and usually shows the UIParentLoading view. The
 * callback copies the reply's args into a singleton model such as ParentUser, ParentTestManager or
 * ParentCourseManage, then raises a ParentEventManager event that UI code listens for; replies not
 * taken as a match mostly go to UIParentComfirm.ShowTips with resultMsg. Most requests read
 * ParentUser.userID at send time, and the login and register handlers set it. Those handlers then
 * chain advList and userInfoGet, so the user-specific calls below should run only after one of
 * them.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every request and callback here is static and the class has no instance field besides _instance,
/// so the object getInstance returns carries no state of its own.
/// </summary>
public class NetTest
{
    /// <summary>
    /// Created lazily by getInstance and never reset in the code shown.
    /// </summary>
    private static NetTest _instance;

    /// <summary>
    /// The first call creates the object and every later call returns that same one; the null check
    /// takes no lock.
    /// </summary>
    public static NetTest getInstance()
    {
        if (_instance == null)
        {
            _instance = new NetTest();
        }

        return _instance;
    }

    /// <summary>
    /// Requests the question categories. It adds no parameters of its own, so no user id is needed
    /// and this can run before login.
    /// </summary>
    public static void getClassifyList()
    {
        // Unlike the user calls further down, this request adds no parameters, and its handler
        // reads args without looking at resultCode.
        Debug.Log("getClassifyList...");
        string url = ParentHttpTools.CalcNormalHeader("question/classifyList");
        // An empty DictionaryList is passed rather than null, and the reply is routed to
        // OnProblemListResponse whatever code it carries.
        HttpHelper.Post(url, new DictionaryList<string, string>(), null, new HttpHelper.OnPostResponse(OnProblemListResponse));
        // The loading view is shown after the post is handed off; OnProblemListResponse hides it
        // once the reply is processed.
        UIParentLoading.instance.show();
    }

    private static void OnProblemListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        // args is given to ParentHallData as is, so a failed reply is parsed the same way as any
        // other.
        ParentHallData.getInstance().initProblemList(args);
        // Event "1" is raised only after initProblemList returns, so listeners can read the new
        // list.
        ParentEventManager.Instance.SendEvent("1", null);
        UIParentLoading.instance.hide();
    }

    #region 用户登录
    /// <summary>
    /// 用户登录相关
    /// </summary>
    public static void userAutoLogin()
    {
        // Device-only login: the request carries the device identifier and no password or token,
        // and OnAutoUserLoginResponse stores whatever user the server ties to it.
        Debug.Log("userAutoLogin...");

        string url = ParentHttpTools.CalcNormalHeader("login/userAutoLogin");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // Unity's per-device identifier, the same value userLogin and userRegist send as uid.
        param.Add("uid", SystemInfo.deviceUniqueIdentifier);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAutoUserLoginResponse));
        UIParentLoading.instance.show();
    }

    /// <summary>
    /// A failed reply hides the loading view and shows its msg. userID is stored first because
    /// advList and userInfoGet both read it when they build their parameters.
    /// </summary>
    private static void OnAutoUserLoginResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        // An ordinal string comparison; any other code, including null, takes the early return,
        // and nothing in ParentUser is changed.
        if (resultCode != "100000")
        {
            UIParentLoading.instance.hide();
            UIParentComfirm.instance.ShowTips(resultMsg);
            return;
        }
        Debug.Log("uid:" + args["userId"].ToString());
        ParentUser.getInstance().userID = args["userId"].ToString();
        ParentUser.getInstance().Token = args["token"].ToString();
        // AutoLogin here against Login in the token and password paths lets other code tell the
        // three kinds of login apart by loginStatus.
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.AutoLogin;//自动登陆成功

        // On this path the handler leaves the loading view shown; advList and userInfoGet show it
        // again and their handlers hide it. The two requests go out one after the other without
        // waiting for each other.
        advList();
        userInfoGet();
        // Event "2" is raised as soon as both follow-up requests are posted, before either reply,
        // so listeners can read userID and Token but not yet the profile or banner data.
        ParentEventManager.Instance.SendEvent("2", null);
    }

    public static void userTokenLogin()
    {
        Debug.Log("userTokenLogin...");

        // Token login: it sends the LocalToken saved by earlier sessions instead of the device id.
        string url = ParentHttpTools.CalcNormalHeader("login/autoLogin");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("token", ParentUser.getInstance().LocalToken);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAutoTokenLoginResponse));
        UIParentLoading.instance.show();
    }

    /// <summary>
    /// Unlike the device path, this reads userId and token without checking resultCode. The server's
    /// reply replaces the token, so later calls use the fresh one rather than LocalToken.
    /// </summary>
    private static void OnAutoTokenLoginResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        // args["userId"] and args["token"] are indexed directly, so a reply without these keys
        // fails here before any state is written.
        ParentUser.getInstance().userID = args["userId"].ToString();
        ParentUser.getInstance().Token = args["token"].ToString();
        // Login rather than AutoLogin, the same status the password path sets.
        ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;

        // The same follow-up chain as the device path: banners, then the profile, then event "2"
        // before either answers.
        advList();
        userInfoGet();
        ParentEventManager.Instance.SendEvent("2", null);
    }

    public static void userInfoGet()
    {
        // The profile request depends on ParentUser.userID at send time, so it has to run after a
        // login or register handler has stored it.
        Debug.Log("userInfoGet...");

        string url = ParentHttpTools.CalcNormalHeader("user/userInfoGet");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // The key is "userid" in lower case, while AllSubscriptionCourseRequest sends "userId";
        // each endpoint gets the spelling it is given here.
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUserInfoGetResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUserInfoGetResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        //用户信息获取
        if (!ParentApp.getInstance().isYunwaInit)
        {
            // Runs once per app run: init comes before login, and isYunwaInit is set only after
            // both, so later profile refreshes skip the block. No resultCode check comes before
            // it.
            Yunwa.getInstance().init();
            Yunwa.getInstance().login();
            ParentApp.getInstance().isYunwaInit = true;
        }

        // The profile is parsed from args without a resultCode check, then event "3" tells
        // listeners it is ready.
        ParentUser.getInstance().initData(args);
        ParentEventManager.Instance.SendEvent("3",null);
        UIParentLoading.instance.hide();
    }

    public static void userInfoUpdate(DictionaryList<string, string> param)
    {
        // The caller builds the fields to change; only the user id is added here.
        string url = ParentHttpTools.CalcNormalHeader("user/userInfoUpdate");

        // Adds to the caller's own dictionary, so the caller's object is changed. Reusing it for a
        // second update adds "userid" again, with whatever DictionaryList.Add does on a repeated
        // key.
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUserInfoUpdateResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUserInfoUpdateResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        Debug.Log("OnUserInfoUpdateResponse...");
        // Whatever resultCode came back, the profile is fetched again so ParentUser matches the
        // server. userInfoGet shows the loading view before the hide on the next line runs, and
        // OnUserInfoGetResponse hides it again later.
        userInfoGet();
        UIParentLoading.instance.hide();
    }


    public static void userLogin(string tel, string pwd)
    {
        // Password login: tel and password are sent exactly as given, with no trimming, together
        // with the device uid.
        string url = ParentHttpTools.CalcNormalHeader("login/login");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("tel", tel);
        param.Add("password", pwd);
        param.Add("uid", SystemInfo.deviceUniqueIdentifier);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUserLoginResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUserLoginResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        // The view is hidden first because the success branch starts new requests that show it
        // again themselves.
        UIParentLoading.instance.hide();

        // Three codes are told apart here. Only 100000 stores the user; 100002 and 100004 each
        // become their own event carrying resultMsg, and any other code is only logged.
        if (resultCode == "100000")
        {
            Debug.Log("uid:" + args["userId"].ToString());
            ParentUser.getInstance().userID = args["userId"].ToString();
            ParentUser.getInstance().Token = args["token"].ToString();
            ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;//手动登陆成功
            advList();
            userInfoGet();

            // Only this manual-login path also loads the user's subscribed plans, with status "0";
            // the register and auto-login paths do not.
            AllSubscriptionCourseRequest("0");

            ParentEventManager.Instance.SendEvent("5", null);
            // The analytics login is recorded with the user id stored two lines above it.
            UmengAnalysis.instance.userLogin(ParentUser.getInstance().userID);
        }
        else if (resultCode == "100002")
        {
            // Event "10001" carries resultMsg as its argument; OnUserRegistResponse and
            // OnFindPasswordResponse raise the same event for code 100010.
            ParentEventManager.Instance.SendEvent("10001",resultMsg);
        }
        else if (resultCode == "100004")
        {
            ParentEventManager.Instance.SendEvent("501",resultMsg);
        }
        else
        {
            // No tip is shown for other codes, so the user sees only that the loading view closed.
            Debug.Log("123123123");
        }
    }

    public static void userRegist(string tel, string pwd, string checkcode)
    {
        // tel is trimmed here, but the password and checkcode are sent as typed.
        string url = ParentHttpTools.CalcNormalHeader("login/regist");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("tel", tel.Trim());
        param.Add("password", pwd);
        param.Add("uid", SystemInfo.deviceUniqueIdentifier);
        param.Add("checkcode", checkcode);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUserRegistResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUserRegistResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();

        // The success branch matches OnUserLoginResponse except that it skips the
        // subscription-plan request.
        if (resultCode == "100000")
        {
            Debug.Log("uid:" + args["userId"].ToString());
            ParentUser.getInstance().userID = args["userId"].ToString();
            ParentUser.getInstance().Token = args["token"].ToString();
            ParentUser.getInstance().loginStatus = ParentUser.LoginType.Login;//手动登陆成功
            advList();
            userInfoGet();
            ParentEventManager.Instance.SendEvent("5", null);
            UmengAnalysis.instance.userLogin(ParentUser.getInstance().userID);
        }
        else
        {
            Debug.Log("注册异常！");
            // Only 100010 becomes event "10001"; every other failure code shows resultMsg as a
            // tip.
            if (resultCode == "100010")
            {
                ParentEventManager.Instance.SendEvent("10001", resultMsg);
            }
            else
            {
                UIParentComfirm.instance.ShowTips(resultMsg);
            }
        }
    }

    /// <summary>
    /// 用户找回密码相关
    /// </summary>
    public static void UerFindPasswordRequest(string tel, string pwd, string checkcode)
    {      
        // Password reset by SMS code. It logs the device id but does not send it; the fields are
        // tel, which is trimmed, the new password and checkcode.
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        // The same endpoint as userPwdFind, which sends only tel; the two are told apart by the
        // fields they send and by the events their handlers raise.
        string url = ParentHttpTools.CalcNormalHeader("user/pwdFindBack");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("tel", tel.Trim());
        param.Add("password", pwd);
        param.Add("checkcode", checkcode);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnFindPasswordResponse));
        UIParentLoading.instance.show();
    }
    private static void OnFindPasswordResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        // Its error branching is the same as OnUserRegistResponse: 100010 becomes event "10001"
        // with resultMsg, and any other failure shows a tip.
        UIParentLoading.instance.hide();

        if (resultCode == "100000")
        {
            // On success this raises the named SUCCESS_PASSWD event rather than the numeric "11"
            // that OnPwdFindResponse uses.
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.SUCCESS_PASSWD,null);
        }
        else
        {
            Debug.Log("注册异常！");
            if (resultCode == "100010")
            {
                ParentEventManager.Instance.SendEvent("10001", resultMsg);
            }
            else
            {
                UIParentComfirm.instance.ShowTips(resultMsg);
            }
        }
    }

    public static void userSmsSend(string tel)
    {
        // Asks the server to send a code to tel. The number is not trimmed here, unlike in
        // userRegist.
        string url = ParentHttpTools.CalcNormalHeader("login/smsSend");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("tel", tel);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUserSmsSendResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUserSmsSendResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();

        if (resultCode == "100000")
        {
            // Event "6" carries no data; the reply's args are not read.
            ParentEventManager.Instance.SendEvent("6", null);
        }
        else
        {
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    #endregion

    public static void todayTest()
    {
        // Here the loading view is shown before the URL is built, whereas most earlier requests
        // show it after Post.
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("question/pageList");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);

        // The reply fills ParentTestManager's title list and raises event "15".
        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTodayTestResponse));
    }

    private static void OnTodayTestResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentTestManager.getInstance().initTestTitleFormJson(args);

            ParentEventManager.Instance.SendEvent("15", null);
        }
        else
        {
            Debug.Log("获取今日测试列表异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void testList(string questionID)
    {
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("question/questionList");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);
        // A null questionID becomes "" through string concatenation, so the server receives an
        // empty classifyid rather than no key.
        param.Add("classifyid", "" + questionID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTestListResponse));
    }

    private static void OnTestListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // initTestDetailFormJson runs before event "7", so listeners see the new question
            // list.
            ParentTestManager.getInstance().initTestDetailFormJson(args);

            ParentEventManager.Instance.SendEvent("7", null);
        }
        else
        {
            Debug.Log("获取测试列表异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// choiseStr is sent as one string; its format is up to the caller, and concatenation turns
    /// null into "".
    /// </summary>
    public static void testResult(string problemID, string choiseStr)
    {
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("question/questionResult");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);
        param.Add("pageId", "" + problemID);
        param.Add("choices", "" + choiseStr);


        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTestResultResponse));
    }
    private static void OnTestResultResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // This and OnTestResultResponse1 both go to initTestResultFormJson and raise event
            // "8", so listeners cannot tell which request the result came from.
            ParentTestManager.getInstance().initTestResultFormJson(args);

            ParentEventManager.Instance.SendEvent("8", null);
        }
        else
        {
            Debug.Log("获取测试结果异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void userPwdUpdate(string oriPwd, string newPwd)
    {
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("user/pwdUpdate");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // The id is logged with a marker suffix before it is sent.
        Debug.Log(ParentUser.getInstance().userID + "==============");
        param.Add("userid", ParentUser.getInstance().userID);
        param.Add("oldpwd", oriPwd);
        // Both passwords are sent as given and never stored locally.
        param.Add("newpwd", newPwd);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnPwdUpdateResponse));
    }
    private static void OnPwdUpdateResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // On success only event "10" is raised; ParentUser is not changed.
            ParentEventManager.Instance.SendEvent("10", null);
        }
        else
        {
            Debug.Log("提交修改密码异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void userPwdFind(string tel)
    {
        // Sends only tel to user/pwdFindBack, and a matching reply raises event "11".
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("user/pwdFindBack");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("tel", tel);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnPwdFindResponse));
    }
    private static void OnPwdFindResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentEventManager.Instance.SendEvent("11", null);
        }
        else
        {
            Debug.Log("提交找回密码异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    public static void taskGet()
    {
        Debug.Log("taskGet...");

        // The task list is requested for the current userID.
        string url = ParentHttpTools.CalcNormalHeader("task/todayTask");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTaskGetResponse));
        UIParentLoading.instance.show();
    }

    private static void OnTaskGetResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        Debug.Log("OnTaskGetResponse...");
        // Parsed without a resultCode check, and event "12" follows before the loading view is
        // hidden.
        ParentTaskCardManager.getInstance().initTaskCardList(args);
        ParentEventManager.Instance.SendEvent("12",null);
        UIParentLoading.instance.hide();
    }


    public static void taskFinish(int taskID)
    {
        Debug.Log("taskFinish...");

        string url = ParentHttpTools.CalcNormalHeader("task/taskFinish");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);
        // The int id is turned into text by concatenation, so taskID 7 is sent as "7".
        param.Add("taskid", "" + taskID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTaskFinishResponse));
        UIParentLoading.instance.show();
    }

    private static void OnTaskFinishResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        Debug.Log("OnTaskFinishResponse...");
        UIParentLoading.instance.hide();
        if (resultCode=="100000")
        {
            // Only an event is raised; the local task list is not changed and would need another
            // taskGet to refresh.
            ParentEventManager.Instance.SendEvent("13", null);
        }
        else
        {
            Debug.Log("完成任务异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }

    }


    public static void scheduleList()
    {
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("main/scheduleList");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // The reply is read by position, not by key, in OnScheduleListResponse.
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnScheduleListResponse));
    }

    private static void OnScheduleListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // args has to be an array with at least three entries: index 0 is the training item
            // with id, name and schedule, and indexes 1 and 2 give only their schedule.
            ParentUserSchedule.getInstance().trainingID = args[0]["id"].ToString();
            ParentUserSchedule.getInstance().trainingString = args[0]["name"].ToString();
            // A percent string becomes a fraction: "45%" loses its sign to give "45", float.Parse
            // gives 45, and /100 gives 0.45. A value without "%" parses the same way. float.Parse
            // follows the current culture's number format and throws on text it cannot parse.
            ParentUserSchedule.getInstance().trainingSchedule = float.Parse(args[0]["schedule"].ToString().Replace("%", "")) / 100;
            ParentUserSchedule.getInstance().testSchedule = float.Parse(args[1]["schedule"].ToString().Replace("%", "")) / 100;
            ParentUserSchedule.getInstance().taskSchedule = float.Parse(args[2]["schedule"].ToString().Replace("%", "")) / 100;

            ParentEventManager.Instance.SendEvent("16", null);
        }
        else
        {
            Debug.Log("获取每日进度列表异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void advList()
    {
        // Called by the login and register handlers right after userID is set, and userID is read
        // here at send time.
        UIParentLoading.instance.show();

        string url = ParentHttpTools.CalcNormalHeader("advertisement/advList");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAdvListResponse));
    }

    private static void OnAdvListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // The banner list is stored in ParentApp before BANNER_SUCCESS is raised.
            ParentApp.getInstance().initAdvListFromJson(args);
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.BANNER_SUCCESS, null);
        }
        else
        {
            Debug.Log("获取每日进度列表异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    public static void update()
    {
        // Can run before any login: the token is added only when LocalToken is not null, and no
        // userid is sent.
        string url = ParentHttpTools.CalcNormalHeader("client/update");
        DictionaryList<string, string> param = new DictionaryList<string, string>();
        if (ParentUser.getInstance().LocalToken != null)
        {
            // An empty but non-null LocalToken is still sent as a "token" field.
            param.Add("token", ParentUser.getInstance().LocalToken);
        }

        // No loading view is shown for this request, though OnUpdateResponse hides it.
        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUpdateResponse));
    }

    private static void OnUpdateResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentApp.getInstance().initUpdateInfoFromJson(args);
            ParentEventManager.Instance.SendEvent("17", null);
            // isGetUpdate is set after event "17"; if SendEvent calls listeners at once, they
            // still read the earlier value.
            ParentApp.getInstance().isGetUpdate = true;
        }
        else
        {
            Debug.Log("获取升级信息异常！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void AllSubscriptionCourseRequest(string status)
    {
        // The plan date list is reset before the request is sent, so it stays empty if the request
        // fails.
        ParentsPlan.dateList= new DictionaryList<string, List<string>>();

        string url = ParentHttpTools.CalcNormalHeader("scheme/findUserScheme");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userId", ParentUser.getInstance().userID);
        param.Add("status", status);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAllSubscriptionCourseResponse));
        // The caller's status value is sent unchanged; OnUserLoginResponse passes "0".
        UIParentLoading.instance.show();
    }

    private static void OnAllSubscriptionCourseResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // InitAddPlansFromJson fills the plan data before MYCOURSEBACK is raised.
            ParentCourseManage.GetInstance().InitAddPlansFromJson(args);
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.MYCOURSEBACK,null);
        }
        else
        {
            Debug.Log("获取课程信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void GetMethod()
    {
        string url = ParentHttpTools.CalcNormalHeader("method/listMethod");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // Fetches the method list for the current user; the reply goes to ParentMethodManager and
        // raises event "18".
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnGetMethodResponse));
        UIParentLoading.instance.show();
    }

    private static void OnGetMethodResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentMethodManager.getInstance().InitMethodList(args);
            ParentEventManager.Instance.SendEvent("18", null);
        }
        else
        {
            Debug.Log("获取方法列表异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void GetGameList()
    {
        string url = ParentHttpTools.CalcNormalHeader("gameInfo/listGameInfo");

        DictionaryList<string, string> param = new DictionaryList<string, string>();

        // Takes the ids from CurrentMethod, so a method has to be selected first.
        ParentMethod m = ParentMethodManager.getInstance().CurrentMethod;
        // The first id is read before the loop, so learnAndUse is expected to hold at least one
        // entry. With ids 3, 5 and 9 the loop builds "3,5,9", with no trailing comma.
        string ids = m.learnAndUse.getValueByIndex(0).id;
        for (int i = 1; i < m.learnAndUse.Length(); ++i)
        {
            ids += "," + m.learnAndUse.getValueByIndex(i).id;
        }

        param.Add("gameids", ids);
        param.Add("userid", ParentUser.getInstance().userID);
        // Only when methodEnter is 1 does the request also name the current plan by schemeid and
        // uuid; for any other value it sends just gameids and userid.
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            param.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            param.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }
        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnGetGameListResponse));
        UIParentLoading.instance.show();
    }

    private static void OnGetGameListResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentMethodManager.getInstance().InitGameListFromJson(args);
            ParentEventManager.Instance.SendEvent("19", null);
        }
        else
        {
            Debug.Log("获取游戏列表异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void TodayCommandRequest()
    {
        // Sends no parameters, so the recommendation does not depend on the logged-in user.
        string url = ParentHttpTools.CalcNormalHeader("recommend/todayRec");

        DictionaryList<string, string> param = new DictionaryList<string, string>();

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(TodayCommandResponse));
        UIParentLoading.instance.show();
    }

    private static void TodayCommandResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Fills the day's recommendation in ParentCourseManage and then raises TODAYCOMMAND.
            ParentCourseManage.GetInstance().InitDataTodayCommandFromJson(args);
            ParentEventManager.Instance.SendEvent(ParentConstData.EventNames.TODAYCOMMAND, null);
        }
        else
        {
            Debug.Log("获取游戏列表异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void SaveUserScheme(string planID, string courseID, string pageType, string pageId)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/saveUserScheme");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // Ties a page inside a course of a plan to the user; pageType and pageId are passed
        // through unchanged.
        param.Add("userid", ParentUser.getInstance().userID);
        param.Add("schemeid", planID);
        param.Add("courseid", courseID);
        param.Add("pageType", pageType);
        param.Add("pageId", pageId);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnSaveUserSchemeResponse));
        UIParentLoading.instance.show();
    }

    private static void OnSaveUserSchemeResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        // Three codes map to three events, "1008", "1009" and "1011", with no message attached;
        // other codes show resultMsg as a tip.
        if (resultCode == "100000")
        {
            ParentEventManager.Instance.SendEvent("1008", null);
        }
        else if (resultCode == "100012")
        {
            ParentEventManager.Instance.SendEvent("1009", null);
        }
        else if (resultCode == "100011")
        {
            ParentEventManager.Instance.SendEvent("1011", null);
        }
        else
        {
            Debug.Log("存储订阅列表异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    public static void SaveUserMethod(string currentMethodID)
    {
        string url = ParentHttpTools.CalcNormalHeader("method/saveUserMethod");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);
        // Saves only the method choice, and the handler raises event "1010" on success.
        param.Add("methodid", currentMethodID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnSaveUserMethodResponse));
        UIParentLoading.instance.show();
    }

    private static void OnSaveUserMethodResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Event "1010" is also raised by OnUpdateUserSchemeResponse, so listeners respond to
            // either save in the same way.
            ParentEventManager.Instance.SendEvent("1010", null);
        }
        else
        {
            Debug.Log("存储用户方法信息异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    public static void UpdateUserScheme(string currentPlanID, string currentMethodID, string schemeFrom)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/updateUserScheme");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("userid", ParentUser.getInstance().userID);
        param.Add("schemeid", currentPlanID);
        param.Add("methodid", currentMethodID);
        // schemeFrom is passed through as given, next to the plan and method ids.
        param.Add("schemeFrom", schemeFrom);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUpdateUserSchemeResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUpdateUserSchemeResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            string result = !args.Keys.Contains("isFinish") || args["isFinish"] == null ? string.Empty : args["isFinish"].ToString();

            // On success only event "1010" is raised, the same one OnSaveUserMethodResponse sends.
            ParentEventManager.Instance.SendEvent("1010", null);

        }
        else
        {
            Debug.Log("更新用户订阅方案信息异常！" + resultCode);
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void allCourseRequest()
    {
        string url = ParentHttpTools.CalcNormalHeader("course/listCourse");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // With no type the request fetches every category; otherwise the type string is added as a
        // filter.
        if (UIParentFirstPageManage.type == null)
        {
            HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAllCourseResponse));
        }
        else
        {
            param.Add("type", UIParentFirstPageManage.type);
            HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnAllCourseResponse));
        }

        UIParentLoading.instance.show();
    }

    private static void OnAllCourseResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // The category is read again from UIParentFirstPageManage.type when the reply arrives,
            // not from param, so the parse follows whatever value type has at that moment.
            if (UIParentFirstPageManage.type == null)
            {
                ParentCourseManage.GetInstance().InitQualityCourseFromJson(args);
                ParentCourseManage.GetInstance().InitGoodsCourseFromJson(args);
                ParentCourseManage.GetInstance().InitFasterCourseFromJson(args);
            }
            else
            {
                // "1", "2" and "3" each fill one course list; any other value matches no case, yet
                // event "20" is still raised.
                switch (UIParentFirstPageManage.type)
                {
                    case "1":
                        //优质
                        ParentCourseManage.GetInstance().InitQualityCourseFromJson(args);
                        break;
                    case "2":
                        //太快了
                        ParentCourseManage.GetInstance().InitFasterCourseFromJson(args);
                        break;
                    case "3":
                        //优秀微课
                        ParentCourseManage.GetInstance().InitGoodsCourseFromJson(args);
                        break;
                }
            }
            ParentEventManager.Instance.SendEvent("20", null);
        }
        else
        {
            Debug.Log("获取课程信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void RequestTestResult(DictionaryList<string, string> param)
    {
        string url = ParentHttpTools.CalcNormalHeader("question/getTestResult");

        // Like userInfoUpdate, this adds "userid" to the caller's dictionary, which changes the
        // caller's object.
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnTestResultResponse1));
        UIParentLoading.instance.show();
    }

    private static void OnTestResultResponse1(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentTestManager.getInstance().initTestResultFormJson(args);

            ParentEventManager.Instance.SendEvent("8", null);
        }
        else
        {
            Debug.Log("获取课程信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void CourseDetailRequest()
    {
        string url = ParentHttpTools.CalcNormalHeader("course/getCourseById");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // The course id is taken from ParentCourseManage.currentCourseId, so it has to be set
        // first; GetCourseById calls the same endpoint with an explicit id.
        param.Add("courseId", ParentCourseManage.GetInstance().currentCourseId);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnCourseDetailResponse));
        UIParentLoading.instance.show();
    }

    private static void OnCourseDetailResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // The reply fills ParentQualityCourse and then raises event "1000002".
            ParentQualityCourse.GetInstance().InitCourseFromJson(args);
            ParentEventManager.Instance.SendEvent("1000002", null);
        }
        else
        {
            Debug.Log("获取课程信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void GetCourseById(string courseID)
    {
        string url = ParentHttpTools.CalcNormalHeader("course/getCourseById");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // Same endpoint as CourseDetailRequest, but the id comes in as an argument and the reply
        // is handled as a goods course.
        param.Add("courseId", courseID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnGetCourseByIdResponse));
        UIParentLoading.instance.show();
    }

    private static void OnGetCourseByIdResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // A fresh object is made for storage, so the stored entry and currentGoodsCourse are
            // separate objects filled from the same args.
            ParentGoodsCourse goodsCourse = new ParentGoodsCourse();
            
            ParentCourseManage.GetInstance().currentGoodsCourse.InitDataFromJson(args);
            goodsCourse.InitDataFromJson(args);
            // Keyed by the id parsed from the reply; what happens when the same course is fetched
            // twice is decided by DictionaryList.Add.
            ParentCourseManage.GetInstance().BeforeSixGoodsCourse.Add(goodsCourse.id, goodsCourse);
            ParentEventManager.Instance.SendEvent("1012", null);
        }
        else
        {
            Debug.Log("获取课程信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void GetPlanByID(string planID)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/getSchemeById");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // The plan id is sent under the key "id", and no user id is sent.
        param.Add("id", planID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnGetPlanByIDResponse));
        UIParentLoading.instance.show();
    }

    private static void OnGetPlanByIDResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // CurrentPlan is filled in place, so it has to exist before the reply arrives.
            ParentCourseManage.GetInstance().CurrentPlan.InitMyCourseFromJson(args);
            ParentEventManager.Instance.SendEvent("2014", null);
        }
        else
        {
            Debug.Log("获取订阅方案信息失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void UpdateSchemeScore(string flagID, string score)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/updateSchemeScore");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("id", flagID);
        // The score goes as the caller's string, with flagID as "id", and no user id is sent.
        param.Add("schemeScore", score);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnUpdateSchemeScoreResponse));
        UIParentLoading.instance.show();
    }

    private static void OnUpdateSchemeScoreResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            ParentEventManager.Instance.SendEvent("2018", null);
        }
        else
        {
            // On failure only a tip is shown, with no log line, unlike the other handlers.
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void GetSchemeScoreHistory(string id)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/getSchemeScoreHistory");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        param.Add("schemeId", id);
        // Both the scheme id and the user id are sent.
        param.Add("userid", ParentUser.getInstance().userID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnGetSchemeHistoryBySchemeIdAndUserId));
        UIParentLoading.instance.show();
    }

    private static void OnGetSchemeHistoryBySchemeIdAndUserId(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // The history is written into CurrentPlan whatever id was requested, so the caller
            // should ask for the current plan's id.
            ParentCourseManage.GetInstance().CurrentPlan.InitScoreFromJson(args);
            ParentEventManager.Instance.SendEvent("2017", null);
        }
        else
        {
            Debug.Log("订阅方案和分数更新失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    public static void DeleteScheme(string flagID)
    {
        string url = ParentHttpTools.CalcNormalHeader("scheme/deleteScheme");

        DictionaryList<string, string> param = new DictionaryList<string, string>();
        // Deletes by flagID only, sent as "id".
        param.Add("id", flagID);

        HttpHelper.Post(url, param, null, new HttpHelper.OnPostResponse(OnDeleteSchemeResponse));
        UIParentLoading.instance.show();
    }

    private static void OnDeleteSchemeResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Local plan data in ParentCourseManage is not touched; only event "2019" is raised.
            ParentEventManager.Instance.SendEvent("2019", null);
        }
        else
        {
            Debug.Log("订阅方案删除失败！");
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
}
