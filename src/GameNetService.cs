/*
 * Wraps each game's server calls as static request and response pairs. A public method shows the
 * loading overlay, fills a DictionaryList of form fields and posts it with HttpHelper.Post, naming
 * a private handler as the callback. The fields are usually user id, game id and serial id, plus
 * the current plan's id and uuid when methodEnter is 1. Each handler hides the overlay; on
 * resultCode "100000" it hands args to the matching manager singleton and sends a numeric event
 * through ParentEventManager, and otherwise it logs and shows resultMsg. Callers learn of results
 * only through these events, never through return values. getLastGameResults stores the game type
 * in the static lastGameType so that one shared handler can route the reply to one of five result
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using HD;
using System;
using LitJson;
using System.Security.Cryptography;  

/// <summary>
/// 游戏网络访问接口类
/// </summary>
public class GameNetService
{
    /// <summary>
    /// Holds the one instance handed out by getInstance; it stays null until the first call.
    /// </summary>
    private static GameNetService _instance;//单例实体

    /// <summary>
    /// 最后一条游戏的类型（防止这条协议串结果）
    /// </summary>
    static public string lastGameType;


    /// <summary>
    /// 构造函数
    /// </summary>
    public GameNetService()
    {

    }

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns>games service</returns>
    public static GameNetService getInstance()
    {
        // The first call creates the instance and later calls return that same object, so every
        // caller shares it.
        if (_instance == null)
        {
            _instance = new GameNetService();
        }
        return _instance;
    }

    /// <summary>
    /// 获取游戏1内容
    /// </summary>
    /// <param name="gameID">Game I.</param>
    /// <param name="processContent"></param>
    public static void game1Content(string gameID, string processContent = null)
    {
        // The overlay shown here is hidden as the first step of OnGame1ContentResponse, so it
        // stays up until the server replies.
        UIParentLoading.instance.show();
        // Only the endpoint path is chosen here; ParentHttpTools.CalcNormalHeader turns it into
        // the url that is posted.
        string url = ParentHttpTools.CalcNormalHeader("gameOne/gameOneContent");     

        // These are the form fields handed to HttpHelper.Post; each Add becomes one named field of
        // the request.
        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // choices is sent only when a value is given. With the default null the field is left out
        // entirely, while an empty string still sends choices with an empty value.
        if (processContent != null)
        {
            // Inside this branch processContent is never null, so the empty-string prefix leaves
            // its text unchanged.
            dic.Add("choices", "" + processContent);
        }
        dic.Add("gameid", gameID);

        // Unlike the game 2 and game 5 content requests, no schemeid or uuid is added here,
        // whatever methodEnter holds. The reply arrives in OnGame1ContentResponse, so a caller
        // waits for event 201 rather than a return value.
        HttpHelper.Post(url, dic, null, OnGame1ContentResponse);
    }

    /// <summary>
    /// 获取游戏1内容协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame1ContentResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        // The overlay is hidden before the result code is checked, so it closes on success and on
        // failure alike.
        UIParentLoading.instance.hide();
        // Only the exact string "100000" counts as success; any other code, including null, goes
        // to the error branch.
        if (resultCode == "100000")
        {
            //读取内容信息
            ParentGameFmlxManager.getInstance().initContentFromJson(args);

            //向场景派发获取游戏1内容成功的事件
            ParentEventManager.Instance.SendEvent("201", null);

        }
        else
        {
            // On failure the manager state is left as it was and event 201 is not sent, so
            // listeners waiting for it hear nothing and the user sees resultMsg instead.
            Debug.Log("获取游戏1结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// 提交游戏1结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game1Result(string gameID,string processContent)
    {
        // This overlay is closed by OnGame1ResultResponse when the reply comes back.
        UIParentLoading.instance.show();
        // The analytics end-of-game call happens before the post, so it is recorded even when the
        // server then rejects the result.
        UmengAnalysis.instance.GameEnd("1");


        string url = ParentHttpTools.CalcNormalHeader("gameOne/gameOneResult");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // Concatenating with an empty string turns a null processContent into "", so choices is
        // always present in this post, unlike the optional field in game1Content.
        dic.Add("choices",""+processContent);
        // serialid is read from ParentGameManager at call time. Whatever it holds at that moment
        // is what the server receives, so it must be set before a result is submitted.
        dic.Add("serialid",ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            // The current plan's id and uuid are added only when methodEnter is 1; for any other
            // value the post carries neither. CurrentPlan must exist whenever methodEnter is 1,
            // because both fields are read from it.
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply is handled by OnGame1ResultResponse, the same handler getLastGameResults
        // reuses for type "1".
        HttpHelper.Post(url, dic, null, OnGame1ResultResponse);
    }
    /// <summary>
    /// 获取游戏1结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame1ResultResponse(DictionaryList<string, string> param,
                                              JsonData body,
                                              string resultCode,
                                              string resultMsg,
                                              JsonData args)
    {
        // The overlay is hidden first. When this handler is reached through
        // OnLastGameResultsResponse, it also closes the overlay opened by getLastGameResults.
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            //读取结果
            ParentGameFmlxManager.getInstance().resultContent = args["content"].ToString();
            // int.Parse throws if score is not an integer string such as "4.5". By then
            // resultContent is already stored, but resultType, progressStr and event 101 are not
            // reached.
            ParentGameFmlxManager.getInstance().resultStar = int.Parse(args["score"].ToString());
            ParentGameFmlxManager.getInstance().resultType = args["type"].ToString();
			// lastChoice is optional: when the reply has no such key, progressStr keeps its
			// earlier value instead of being cleared. content, score and type are read with no
			// such check, so a success reply must carry them.
			if (args .Keys .Contains ("lastChoice")){
				ParentGameFmlxManager.getInstance().progressStr=args["lastChoice"].ToString();
			}
            //向场景派发获取游戏1结果成功的事件
            ParentEventManager.Instance.SendEvent("101", null);

            
        }
        else
        {
            // Failure leaves resultContent, resultStar, resultType and progressStr unchanged and
            // sends no event 101.
            Debug.Log("获取游戏1结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// 获取游戏2内容
    /// </summary>
    /// <param name="gameID">Game I.</param>
    /// <param name="processContent"></param>
    public static void game2Content(string gameID, string processContent=null)
    {
        // This overlay is closed by OnGame2ContentResponse.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameTwo/gameTwoContent");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        if (processContent != null)
        {
            // As in game1Content, a null processContent leaves choices out rather than sending it
            // empty.
            dic.Add("choices", "" + processContent);
        }
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            // Unlike game1Content and game3Content, this content request carries the plan's id and
            // uuid when methodEnter is 1.
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }
        // The reply goes to OnGame2ContentResponse, which fills ParentGameWtpgsManager and then
        // sends event 202.
        HttpHelper.Post(url, dic, null, OnGame2ContentResponse);
    }
    /// <summary>
    /// 获取游戏2内容协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame2ContentResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        // Only "100000" leads to initShowListFromJson and event 202; every other code goes to the
        // error branch.
        if (resultCode == "100000")
        {
            //读取内容
            ParentGameWtpgsManager.getInstance().initShowListFromJson(args);

            //向场景派发获取游戏2内容成功的事件
            ParentEventManager.Instance.SendEvent("202", null);
        }
        else
        {
            // On failure ParentGameWtpgsManager keeps whatever list it held before, and event 202
            // is not sent.
            Debug.Log("获取游戏2结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }



    /// <summary>
    /// 提交游戏2结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game2Result(string gameID, string processContent)
    {

        UIParentLoading.instance.show();
        // GameEnd("2") is recorded before the post, so it counts submissions that the server later
        // rejects.
        UmengAnalysis.instance.GameEnd("2");

        // This endpoint sits under gameResult, whereas game1Result posts to the per-game path
        // gameOne/gameOneResult.
        string url = ParentHttpTools.CalcNormalHeader("gameResult/game2Result");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // A null processContent is sent as an empty choices value, never omitted.
        dic.Add("choices", "" + processContent);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame2ResultResponse, which getLastGameResults also reaches for type
        // "2".
        HttpHelper.Post(url, dic, null, OnGame2ResultResponse);
    }
    /// <summary>
    /// 获取游戏2结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame2ResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        // The success test matches the other handlers: only "100000" writes into
        // ParentGameWtpgsManager.
        if (resultCode == "100000")
        {
            //读取结果
            if (args.Keys.Contains("lastChoice"))
            {
                // progressStr is set only when lastChoice is present; otherwise the previous value
                // stays.
                ParentGameWtpgsManager.getInstance().progressStr = args["lastChoice"].ToString();
            }
            // type and content are read without a key check, so a success reply must contain both
            // for event 102 to be sent. progressStr may already have been updated by the time
            // these lines run.
            ParentGameWtpgsManager.getInstance().resultType = args["type"].ToString();
            ParentGameWtpgsManager.getInstance().resultContent = args["content"].ToString();

            //向场景派发获取游戏2结果成功的事件
            ParentEventManager.Instance.SendEvent("102", null);
        }
        else
        {
            // Failure leaves the stored result as it was and sends no event 102.
            Debug.Log("获取游戏2结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    /// <summary>
    /// 获取游戏3内容
    /// </summary>
    /// <param name="gameID">Game I.</param>
    /// <param name="processContent"></param>
    public static void game3Content(string gameID, string processContent = null)
    {
        // game3Content follows the same pattern as game1Content: choices is optional, and no plan
        // fields are sent whatever methodEnter holds.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameThree/gameThreeContent");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        if (processContent != null)
        {
            dic.Add("choices", "" + processContent);
        }
        dic.Add("gameid", gameID);

        // The reply goes to OnGame3ContentResponse, which fills ParentGameXnalManager and sends
        // event 203.
        HttpHelper.Post(url, dic, null, OnGame3ContentResponse);
    }
    /// <summary>
    /// 获取游戏3内容协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame3ContentResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        // Only "100000" calls initListShowFromJson; any other code shows resultMsg instead.
        if (resultCode == "100000")
        {
            //读取内容
            ParentGameXnalManager.getInstance().initListShowFromJson(args);

            //向场景派发获取游戏3内容成功的事件
            ParentEventManager.Instance.SendEvent("203", null);
        }
        else
        {
            // On failure the list in ParentGameXnalManager is not rebuilt and event 203 is not
            // sent.
            Debug.Log("获取游戏3结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 获取游戏3词汇列表
    /// </summary>
    /// <param name="gameID"></param>
    public static void game3WordList(string gameID)
    {
        // This request fetches the word list for game 3. It sends no choices or serialid, only the
        // user, game and plan fields.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameThree/gameThreeWords");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply is handled by OnGame3WordListResponse, which stores into the same
        // ParentGameXnalManager as the content and result replies.
        HttpHelper.Post(url, dic, null, OnGame3WordListResponse);
    }
    /// <summary>
    /// 获取游戏3词汇列表结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame3WordListResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        // On "100000" the word list is loaded before event 204 is sent, so listeners of 204 can
        // read it at once.
        if (resultCode == "100000")
        {
            //读取内容
            ParentGameXnalManager.getInstance().initWordListFromJson(args);

            //向场景派发获取游戏3词汇列表成功的事件
            ParentEventManager.Instance.SendEvent("204", null);
        }
        else
        {
            // On failure the word list is left as it was and event 204 is not sent.
            Debug.Log("获取游戏3词汇列表异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 提交游戏3结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game3Result(string gameID, string processContent)
    {
        UIParentLoading.instance.show();
        // GameEnd("3") fires before the post, whatever the server answers.
        UmengAnalysis.instance.GameEnd("3");

        string url = ParentHttpTools.CalcNormalHeader("gameResult/game3Result");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // A null processContent becomes an empty choices value here.
        dic.Add("choices", "" + processContent);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }
        // The reply goes to OnGame3ResultResponse, which getLastGameResults also reaches for type
        // "3".
        HttpHelper.Post(url, dic, null, OnGame3ResultResponse);
    }
    /// <summary>
    /// 获取游戏3结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame3ResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        // The overlay is hidden first, which also covers the getLastGameResults path.
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            //读取结果
            ParentGameXnalManager.getInstance().resultScore = int.Parse(args["score"].ToString());
            // By this point resultScore has been parsed with int.Parse, which throws for a
            // non-integer score such as "3.5". content, progressStr and event 103 are reached only
            // when score is an integer.
            ParentGameXnalManager.getInstance().resultContent = args["content"].ToString();
            if (args.Keys.Contains("lastChoice"))
            {
                // As in the other result handlers, lastChoice is optional and leaves progressStr
                // unchanged when absent.
                ParentGameXnalManager.getInstance().progressStr = args["lastChoice"].ToString();
            }
            //向场景派发获取游戏3结果成功的事件
            ParentEventManager.Instance.SendEvent("103", null);
        }
        else
        {
            // Failure leaves resultScore, resultContent and progressStr unchanged, and event 103
            // is not sent.
            Debug.Log("获取游戏1结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 提交游戏4结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game4Result(string gameID, string processContent,string isfirst)
    {
        // game4Result is the only numbered result submit that takes an isfirst argument.
        UIParentLoading.instance.show();
        UmengAnalysis.instance.GameEnd("4");

        string url = ParentHttpTools.CalcNormalHeader("gameResult/game4Result");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("choices", "" + processContent);
        // isfirst is added exactly as given, with no empty-string conversion, unlike choices on
        // the line before.
        dic.Add("isfirst", isfirst);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame4ResultResponse, which getLastGameResults also reaches for type
        // "4".
        HttpHelper.Post(url, dic, null, OnGame4ResultResponse);
    }
    /// <summary>
    /// 获取游戏4结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame4ResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        // The overlay is hidden first, before the result code is checked.
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            //读取结果
            ParentGameTxyManager.getInstance().resultStr = args["content"].ToString();
            // Game 4 keeps the score as a string, so no parsing happens here and any score text is
            // stored as given, unlike games 1, 3 and 5.
            ParentGameTxyManager.getInstance().resultScore = args["score"].ToString();
            // analysis is stored in resultDetail. Together with content and score it must be
            // present in a success reply for event 104 to be sent.
            ParentGameTxyManager.getInstance().resultDetail = args["analysis"].ToString();

            if (args.Keys.Contains("lastChoice"))
            {
                // Optional like in the other handlers: without lastChoice, progressStr keeps its
                // previous value.
                ParentGameTxyManager.getInstance().progressStr = args["lastChoice"].ToString();
            }
            //向场景派发获取游戏4结果成功的事件
            ParentEventManager.Instance.SendEvent("104", null);
        }
        else
        {
            // Failure leaves resultStr, resultScore, resultDetail and progressStr unchanged and
            // sends no event 104.
            Debug.Log("获取游戏1结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    
    /// <summary>
    /// 获取游戏5内容
    /// </summary>
    /// <param name="gameID">Game I.</param>
    /// <param name="processContent"></param>
    public static void game5Content(string gameID, string processContent = null)
    {
        // This overlay is closed by OnGame5ContentResponse.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameFive/gameFiveContent");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // A null processContent leaves choices out of the request.
        if (processContent != null)
        {
            dic.Add("choices", "" + processContent);
        }
        dic.Add("gameid", gameID);
        // Like game2Content, this request adds the plan's id and uuid only when methodEnter is 1.
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame5ContentResponse, which fills ParentGameRnlManager and sends
        // event 206.
        HttpHelper.Post(url, dic, null, OnGame5ContentResponse);
    }
    /// <summary>
    /// 获取游戏5内容协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame5ContentResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        // Only "100000" calls initListShowFromJson and sends event 206.
        if (resultCode == "100000")
        {
            //读取内容
            ParentGameRnlManager.getInstance().initListShowFromJson(args);

            //向场景派发获取游戏5内容成功的事件
            ParentEventManager.Instance.SendEvent("206", null);
        }
        else
        {
            // Failure leaves ParentGameRnlManager's list untouched and sends no event 206.
            Debug.Log("获取游戏3结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 提交游戏5结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game5Result(string gameID, string processContent)
    {
        UIParentLoading.instance.show();
        // GameEnd("5") is recorded before the request is made.
        UmengAnalysis.instance.GameEnd("5");
        string url = ParentHttpTools.CalcNormalHeader("gameResult/game5Result");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // A null processContent is posted as an empty choices value.
        dic.Add("choices", "" + processContent);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame5ResultResponse, which getLastGameResults also reaches for type
        // "5".
        HttpHelper.Post(url, dic, null, OnGame5ResultResponse);
    }
    /// <summary>
    /// 获取游戏5结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame5ResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        // The overlay is hidden first, also on the getLastGameResults path.
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            //读取结果
            ParentGameRnlManager.getInstance().resultContent = args["content"].ToString();
            // content is stored before score is parsed, so a non-integer score throws after
            // resultContent has already changed, and event 105 is not sent. This handler reads no
            // lastChoice.
            ParentGameRnlManager.getInstance().resultScore = int.Parse(args["score"].ToString());

            //向场景派发获取游戏5结果成功的事件
            ParentEventManager.Instance.SendEvent("105", null);
        }
        else
        {
            // Failure leaves resultContent and resultScore unchanged and sends no event 105.
            Debug.Log("获取游戏1结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    /// <summary>
    /// 根据游戏类型，获取不同游戏最后一次记录
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="gameType"></param>
    public static void getLastGameResults(string gameID, string gameType, string sceneID = "0")
    {
        // lastGameType is set before the request goes out and is read only when the reply arrives
        // in OnLastGameResultsResponse. If another call changes it in between, the earlier reply
        // is routed by the newer value. Values "1" to "5" pick a result handler.
        GameNetService.lastGameType = gameType;
        // No handler of its own hides this overlay; the per-game result handler chosen in
        // OnLastGameResultsResponse does.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("lesson/lastGameResult");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // The same endpoint serves every game; gameID and the routing by gameType decide how the
        // reply is read.
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // Writes sceneID to the Unity console before the sceneid decision below.
        UnityEngine.Debug.Log(sceneID + "___________________");
        // sceneID defaults to "0", which means no sceneid field is sent. For example,
        // getLastGameResults("g1", "2") posts userid and gameid only, plus the plan fields when
        // methodEnter is 1, while a sceneID of "7" adds sceneid=7.
        if (sceneID != "0")
        {
            dic.Add("sceneid", sceneID);
        }
        
        // The reply is not parsed here; OnLastGameResultsResponse forwards it to a per-game result
        // handler.
        HttpHelper.Post(url, dic, null, OnLastGameResultsResponse);
    }
    /// <summary>
    /// 根据游戏类型，获取不同游戏最后一次记录
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnLastGameResultsResponse(DictionaryList<string, string> param,
                                                    JsonData body,
                                                    string resultCode,
                                                    string resultMsg,
                                                    JsonData args)
    {
        // This reuses the per-game result handlers, so a last-result reply must have the same
        // shape as a fresh result reply for that game. A type outside "1" to "5" matches no case,
        // so nothing is stored and no per-game event is sent. Event "100" is sent afterward in
        // every case, on failure too, with lastGameType as its argument, so it arrives after any
        // per-game event such as 101.
        switch (GameNetService.lastGameType)
        {
            case "1":
                // For type "1", the reply is stored in ParentGameFmlxManager and event 101 is sent
                // before event 100.
                GameNetService.OnGame1ResultResponse(param, body, resultCode, resultMsg, args);
                break;
            case "2":
                GameNetService.OnGame2ResultResponse(param, body, resultCode, resultMsg, args);
                break;
            case "3":
                GameNetService.OnGame3ResultResponse(param, body, resultCode, resultMsg, args);
                break;
            case "4":
                // Game 4's handler keeps the score as text, so a type "4" reply goes through no
                // integer parsing.
                GameNetService.OnGame4ResultResponse(param, body, resultCode, resultMsg, args);
                break;
            case "5":
                // Game 5's handler reads no lastChoice, so a type "5" reply leaves progressStr
                // alone.
                GameNetService.OnGame5ResultResponse(param, body, resultCode, resultMsg, args);
                break;
        }
        //派发游戏查询结果完成事件
        ParentEventManager.Instance.SendEvent("100", GameNetService.lastGameType);
    }

    
    /// <summary>
    /// 获取习题类游戏列表
    /// </summary>
    /// <param name="gameID">Game I.</param>
    public static void getTxySceneList(string gameID)
    {
        // This fetches a scene list into ParentGameTxyManager, the same manager that
        // OnGame4ResultResponse writes its results to.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameCase/sceneList");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("gameid", gameID);

		// The plan's id and uuid are sent only when methodEnter is 1.
		if (ParentMethodManager.getInstance ().methodEnter == 1) {
			dic.Add ("schemeid", ParentCourseManage.GetInstance ().CurrentPlan.id);
			dic.Add ("uuid", ParentCourseManage.GetInstance ().CurrentPlan.uuid);
		}

        // The reply goes to OnTxySceneListResponse, which sends event 106.
        HttpHelper.Post(url, dic, null, OnTxySceneListResponse);
    }
    /// <summary>
    /// 获取习题类游戏列表协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnTxySceneListResponse(DictionaryList<string, string> param,
                                              JsonData body,
                                              string resultCode,
                                              string resultMsg,
                                              JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // initTalkInfoList receives the whole args object, and event 106 follows only after it
            // returns.
            ParentGameTxyManager.getInstance().initTalkInfoList(args);


            //向场景派发获取游戏4列表成功的事件
            ParentEventManager.Instance.SendEvent("106", null);
        }
        else
        {
            // On failure the scene list is not rebuilt and event 106 is not sent.
            Debug.Log("获取游戏4列表结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 提交游戏6结果
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="processContent"></param>
    public static void game6Result(string gameID, string processContent)
    {
        UIParentLoading.instance.show();
        // GameEnd("6") is recorded before the post, so rejected submissions are counted as well.
        UmengAnalysis.instance.GameEnd("6");
        string url = ParentHttpTools.CalcNormalHeader("gameResult/game6Result"); 

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // A null processContent is posted as an empty choices value.
        dic.Add("choices", "" + processContent);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame6ResultResponse; getLastGameResults has no case that reaches it.
        HttpHelper.Post(url, dic, null, OnGame6ResultResponse);
    }
    /// <summary>
    /// 获取游戏6结果协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame6ResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Parsing for game 6 is left wholly to ParentGameWxxManager, unlike games 1 to 5,
            // whose fields are read in this class. Event 107 follows once the parsing returns.
            ParentGameWxxManager.getInstance().InitGame6ResultFromJson(args);


            //向场景派发获取游戏6结果成功的事件
            ParentEventManager.Instance.SendEvent("107", null);
        }
        else
        {
            // Failure leaves ParentGameWxxManager unchanged and sends no event 107.
            Debug.Log("获取游戏6结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    /// <summary>
    /// 获取游戏六的学习列表
    /// </summary>
    /// <param name="gameID"></param>
    public static void game6Content(string gameID)
    {
        // This request sends only gameid and the plan fields; it has no userid or serialid, so it
        // does not identify the user.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameResult/game6Content");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("gameid", gameID);
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame6ContentResponse, which sends event 108.
        HttpHelper.Post(url, dic, null, OnGame6ContentResponse);
    }
    /// <summary>
    /// 获取游戏6学习列表协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame6ContentResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // ParentGameWxxManager is shared with game6Result and GetGameSixContent. The learn
            // list arrives through initLearnList, and then event 108 is sent.
            ParentGameWxxManager.getInstance().initLearnList(args);


            //向场景派发获取游戏6内容成功的事件
            ParentEventManager.Instance.SendEvent("108", null);
        }
        else
        {
            // On failure the learn list is left as it was and event 108 is not sent.
            Debug.Log("获取游戏6内容异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 获取游戏7的列表
    /// </summary>
    /// <param name="gameID"></param>
    public static void game7List(string gameID)
    {
        // Like game6Content, this sends no userid, only gameid and the plan fields.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameCase/caseList");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("gameid", gameID);
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame7ListResponse, which fills ParentGameGsblManager and sends event
        // 109.
        HttpHelper.Post(url, dic, null, OnGame7ListResponse);
    }
    /// <summary>
    /// 获取游戏7列表协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame7ListResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // initList receives all of args; event 109 follows once it returns.
            ParentGameGsblManager.getInstance().initList(args);

            //向场景派发获取游戏7列表成功的事件
            ParentEventManager.Instance.SendEvent("109", null);
        }
        else
        {
            // Failure leaves ParentGameGsblManager's list untouched and sends no event 109.
            Debug.Log("获取游戏7列表异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// 游戏7上传录音
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="caseId"></param>
    /// <param name="fileUrl"></param>
    /// <param name="fileId"></param>
    public static void game7RecordUpload(string gameID, string caseId, string fileUrl,string fileId)
    {
        // caseId, fileUrl and fileId are posted as id, url and videoid. Only the recording's
        // address and id are sent here, as strings.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameCase/uploadRecordUrl");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("id", caseId);
        dic.Add("url", fileUrl);
        dic.Add("videoid", fileId);
        // serialid ties the recording to the current play session kept in ParentGameManager.
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame7RecordUploadResponse, which sends event 112 on success.
        HttpHelper.Post(url, dic, null, OnGame7RecordUploadResponse);
    }
    /// <summary>
    /// 游戏7上传录音协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame7RecordUploadResponse(DictionaryList<string, string> param,
                                                   JsonData body,
                                                   string resultCode,
                                                   string resultMsg,
                                                   JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Success sends event 112 with no argument; args are not read and no manager state
            // changes.
            ParentEventManager.Instance.SendEvent("112",null);
        }
        else
        {
            // On failure event 112 is not sent, and the user sees resultMsg.
            Debug.Log("游戏7异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 二级模式游戏7常用语签到
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="caseId"></param>
    /// <param name="choise"></param>
    public static void game7EasyModeChose(string gameID,string caseId,string choise)
    {
        // This posts to the game 7 result endpoint with caseId under the sceneid key and choise as
        // choices. choise is added as given, without the empty-string conversion, and no GameEnd
        // analytics call is made, unlike the numbered result submits.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("gameResult/game7Result");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("sceneid", caseId);
        dic.Add("choices", choise);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGame7easyModeChoseResponse, which sends event 113.
        HttpHelper.Post(url, dic, null, OnGame7easyModeChoseResponse);
    }
    /// <summary>
    /// 二级模式游戏7常用语选择协议返回
    /// </summary>
    /// <param name="param">extend params</param>
    /// <param name="body">body</param>
    /// <param name="resultCode">协议状态码</param>
    /// <param name="resultMsg">错误信息</param>
    /// <param name="args">协议返回参数</param>
    private static void OnGame7easyModeChoseResponse(DictionaryList<string, string> param,
                                                   JsonData body,
                                                   string resultCode,
                                                   string resultMsg,
                                                   JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // Success only sends event 113; args are ignored.
            ParentEventManager.Instance.SendEvent("113", null);
        }
        else
        {
            // On failure event 113 is not sent.
            Debug.Log("游戏7异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// 获取游戏6学习列表内容
    /// </summary>
    /// <param name="gameID">Game I.</param>
    public static void GetGameSixContent(string gameID)
    {
        UIParentLoading.instance.show();

        // This uses the gameSix/gameSixContent endpoint, a different path from game6Content's
        // gameResult/game6Content, and it sends userid and serialid, which game6Content does not.
        string url = ParentHttpTools.CalcNormalHeader("gameSix/gameSixContent");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("serialid", ParentGameManager.getInstance().gameSerialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnGetGameSixContentResponse, which sends event 1007.
        HttpHelper.Post(url, dic, null, OnGetGameSixContentResponse);
    }

    /// <summary>
    ///  获取游戏6学习列表内容协议返回
    /// </summary>
    /// <param name="param"></param>
    /// <param name="body"></param>
    /// <param name="resultCode"></param>
    /// <param name="resultMsg"></param>
    /// <param name="args"></param>
    private static void OnGetGameSixContentResponse(DictionaryList<string, string> param,
                                             JsonData body,
                                             string resultCode,
                                             string resultMsg,
                                             JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // The content is loaded before the event, so listeners on event 1007 read it.
            ParentGameWxxManager.getInstance().InitGameSixContentFromJson(  args);

            ParentEventManager.Instance.SendEvent("1007", null);
            
            
        }
        else
        {
            // On failure the content is not loaded and event 1007 is not sent.
            Debug.Log("游戏6获取异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }

    /// <summary>
    /// 二级 智能聊天 获取话题
    /// </summary>
    public static void Game8ReRequestLsit(string gameID)
    {
        // This requests the topic list for the talk game; Game8Response fills ParentTalkManager
        // and sends event 300.
        UIParentLoading.instance.show();
        string url = ParentHttpTools.CalcNormalHeader("lesson/sceneFileUrlGet");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        dic.Add("gameid", gameID);
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }
        // Only userid, gameid and the plan fields are posted, with no serialid or choices.
        HttpHelper.Post(url, dic, null, Game8Response);
    }
    /// <summary>
    /// This handler follows the same pattern as the others, except that its failure branch writes
    /// no log line; it only shows resultMsg.
    /// </summary>
    private static void Game8Response(DictionaryList<string, string> param,
                                             JsonData body,
                                             string resultCode,
                                             string resultMsg,
                                             JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
             // The topic titles are stored before event 300, so listeners of 300 can read them
             // straight away.
             ParentTalkManager.getInstance().initTalkTitleList(args);
            ParentEventManager.Instance.SendEvent("300", null);
        }
        else
        {
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }


    /// <summary>
    /// 提交8号话题 进度
    /// </summary>
    /// <param name="gameID"></param>
    /// <param name="progress"></param>
    /// <param name="serialid"></param>
    public static void talkResult(string gameID, string progress,string serialid)
    {

        UIParentLoading.instance.show();
        // GameEnd("8") is recorded before the post, whatever the server later answers.
        UmengAnalysis.instance.GameEnd("8");

        string url = ParentHttpTools.CalcNormalHeader("gameResult/gameEightResult");

        DictionaryList<string, string> dic = new DictionaryList<string, string>();
        dic.Add("userid", ParentUser.getInstance().userID);
        // progress is added as given, without the empty-string conversion the numbered result
        // submits use.
        dic.Add("choices",progress );//话题id 
        // talkResult takes serialid as an argument instead of reading ParentGameManager, so the
        // caller decides which session the progress is filed under.
        dic.Add("serialid",serialid);
        dic.Add("gameid", gameID);
        //游戏方法入口，课程还是派遣
        if (ParentMethodManager.getInstance().methodEnter == 1)
        {
            dic.Add("schemeid", ParentCourseManage.GetInstance().CurrentPlan.id);
            dic.Add("uuid", ParentCourseManage.GetInstance().CurrentPlan.uuid);
        }

        // The reply goes to OnTalkResultResponse, which sends event 9.
        HttpHelper.Post(url, dic, null, OnTalkResultResponse);
    }

    /// <summary>
    /// Stores the reply in ParentTalkManager, the same manager Game8Response fills, and then sends
    /// event 9.
    /// </summary>
    private static void OnTalkResultResponse(DictionaryList<string, string> param,
                                               JsonData body,
                                               string resultCode,
                                               string resultMsg,
                                               JsonData args)
    {
        UIParentLoading.instance.hide();
        if (resultCode == "100000")
        {
            // InitResultDataFromJson gets all of args; event 9 is sent only after it returns.
            ParentTalkManager.getInstance().InitResultDataFromJson(args);


            //向场景派发提交游戏8结果成功的事件
            ParentEventManager.Instance.SendEvent("9", null);
        }
        else
        {
            // On failure ParentTalkManager keeps its earlier result data, and event 9 is not sent.
            Debug.Log("提交场景聊天结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
    //获取聊天对话列表
    public static void OntalkMsgRequest()
    {
        // The only field posted is ids: no userid, gameid or plan fields are sent.
        string url = ParentHttpTools.CalcNormalHeader("dialogueInfo/listDialogueInfo"); 

        DictionaryList<string, string> dic = new DictionaryList<string, string>(); 
        // A CurrentMethod.type of "1" sends the current game's dialogue_id. Any other type,
        // including null, sends everyTalkIds instead; for example, type "2" posts everyTalkIds.
        if (ParentMethodManager.getInstance().CurrentMethod.type == "1")
        {
            dic.Add("ids", ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.dialogue_id);
        }
        else
        {
            dic.Add("ids", ParentMethodManager.getInstance().CurrentMethod.everyTalkIds);
        }
       
        // The reply goes to OntalkMsgResponse, which sends event 2002.
        HttpHelper.Post(url, dic, null, OntalkMsgResponse);
    }

    /// <summary>
    /// Writes into Talk.ParentTalkManage, a different class from the ParentTalkManager used by the
    /// topic and talk result handlers.
    /// </summary>
    private static void OntalkMsgResponse(DictionaryList<string,string> param,
                                            JsonData body,
                                            string resultCode,
                                            string resultMsg,
                                            JsonData args )
    {
        // The overlay is hidden before the result code is checked.
        UIParentLoading.instance.hide();
        if(resultCode == "100000")
        {
            //读取对话列表
            Talk.ParentTalkManage.GetInstance().InitTalkListFromJson(args);
            //派发对话数据获取成功事件
            ParentEventManager.Instance.SendEvent("2002", null);        

        }
        else
        {
            // On failure the dialogue list is not rebuilt and event 2002 is not sent.
            Debug.Log("提交场景聊天结果异常！");
            //提示错误信息
            UIParentComfirm.instance.ShowTips(resultMsg);
        }
    }
}
