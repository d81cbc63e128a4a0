using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 19 to 26: methods, the method detail and the six games, played through the player's table.</summary>
public class GameJobTests
{
    /// <summary>Starts the app, registers a fresh phone (a user with no game played) and opens the method list.</summary>
    static void LoggedInOnMethods()
    {
        AppRun.StartApp();
        string tel = AppRun.NewPhone();
        NetTest.userSmsSend(tel);
        AppRun.Settle();
        string guest = ParentUser.getInstance().userID;
        NetTest.userRegist(tel, "abc123", AppRun.SmsCode(tel));
        AppRun.Until(() => ParentUser.getInstance().userID != guest && ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login);
        AppRun.Load(ParentScenesManager.Scene_Method);
    }

    static UIParentMethodItem MethodRow(string id) =>
        Object.FindObjectsOfType<UIParentMethodItem>().First(i => Field<ParentMethod>(i, "methodData").id == id);

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

    /// <summary>Opens method detail of method id and starts the game row gameId; returns that row.</summary>
    static UIParentGameItem GameRow(string gameId) =>
        Object.FindObjectsOfType<UIParentGameItem>().First(i => i.gameInfo.id == gameId);

    static void OpenMethod(string id)
    {
        MethodRow(id).GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
    }

    static void StartGame(string gameId, string scene)
    {
        GameRow(gameId).StartDown();
        AppRun.Settle();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    /// <summary>Answers every fmlx item yes; the result page opens.</summary>
    static void PlayFmlx()
    {
        UIParentFmlx fmlx = AppRun.Screen<UIParentFmlx>();
        for (int i = 0; i < 4; i++) fmlx.yesBtnDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameFmlxResult, Application.loadedLevelName);
    }

    /// <summary>The header's close button: back to the scene the game started from.</summary>
    static void Close()
    {
        UIParentHeader.getInstance().closeGame();
        AppRun.Settle();
    }

    /// <summary>The 方法 tab, then the method's row again.</summary>
    static void ReopenMethod(string id)
    {
        AppRun.Load(ParentScenesManager.Scene_Method);
        OpenMethod(id);
    }

    /// <summary>查看结果 on a game row of the method detail: lesson/lastGameResult, then that game's result scene.</summary>
    static void Review(string gameId, string scene)
    {
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
        Assert.True(GameRow(gameId).btn_ShowResult.gameObject.activeSelf);
        AppRun.ClearLog();
        GameRow(gameId).ShowResultDown();
        AppRun.Settle();
        Assert.Contains("lesson/lastGameResult -> 100000", AppRun.Log);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    static string Tip() => UIParentComfirm.instance.tipsGo.transform.Find("lblContent").GetComponent<UILabel>().text;

    [Fact]
    public void Job19_BrowseMethodsAndOpenEachType()
    {
        LoggedInOnMethods();
        Assert.Contains("method/listMethod -> 100000", AppRun.Log);
        Assert.Contains("logtype=methodList", AppRun.Log);
        Assert.Equal(6, Object.FindObjectsOfType<UIParentMethodItem>().Length);
        Assert.Equal("倾听三步法", UIUtilPlain(MethodRow("1").lbName.text));

        OpenMethod("1");
        AppRun.Load(ParentScenesManager.Scene_Method);

        AppRun.ClearLog();
        MethodRow("4").GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal("parentWebView", Application.loadedLevelName);
        Assert.EndsWith("/files/page.html", UIWebView.webViewUrl);

        AppRun.Load(ParentScenesManager.Scene_Method);
        MethodRow("5").GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TalkIntroPage, Application.loadedLevelName);
        Assert.Contains("dialogueInfo/listDialogueInfo -> 100000", AppRun.Log);
        Engine.Exceptions.Clear();   // the talk intro page itself is job 29's

        AppRun.Load(ParentScenesManager.Scene_Method);
        MethodRow("6").GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);
        Assert.Equal("1", ParentTestManager.getInstance().currentTestId);
        Assert.Empty(Engine.Exceptions);
    }

    static string UIUtilPlain(string s) => System.Text.RegularExpressions.Regex.Replace(s, "\\[/?b\\]", "");

    [Fact]
    public void Job20_MethodDetailRowsAndStates()
    {
        LoggedInOnMethods();
        OpenMethod("1");
        Assert.Equal("倾听三步法", UIUtilPlain(AppRun.Screen<UIParentMethodDetail>().lbTitle.text));
        Assert.Equal(new[] { GameState.Start, GameState.Lock, GameState.Lock },
            new[] { "1", "2", "3" }.Select(id => GameRow(id).gameInfo.status));
        Assert.True(GameRow("1").btn_Start.gameObject.activeSelf);
        Assert.True(GameRow("2").spt_Start.gameObject.activeSelf);

        Umeng.Analytics.Events.Clear();
        AppRun.ClearLog();
        StartGame("1", ParentScenesManager.Scene_GameFmlx);
        Assert.Contains("logtype=game", AppRun.Log);
        Assert.Contains("EventBegin Game_1", Umeng.Analytics.Events);

        PlayFmlx();
        Close();
        Assert.Equal(new[] { GameState.Over, GameState.Start, GameState.Lock },
            new[] { "1", "2", "3" }.Select(id => GameRow(id).gameInfo.status));
        Assert.True(GameRow("1").btn_Review.gameObject.activeSelf);
        Review("1", ParentScenesManager.Scene_GameFmlxResult);
        Assert.Equal("民主型", AppRun.Screen<UIParentFmlxResult>().sptType.spriteName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job21_FmlxYesNoBackAndForthThenResult()
    {
        LoggedInOnMethods();
        OpenMethod("1");
        StartGame("1", ParentScenesManager.Scene_GameFmlx);
        UIParentFmlx fmlx = AppRun.Screen<UIParentFmlx>();
        Assert.Equal("1", fmlx.lblIndex.text);
        fmlx.yesBtnDown();
        fmlx.noBtnDown();
        Assert.Equal("3", fmlx.lblIndex.text);
        fmlx.preBtnDown();
        fmlx.preBtnDown();
        Assert.Equal("1", fmlx.lblIndex.text);
        fmlx.noBtnDown();   // changes item 1 to no and moves on
        fmlx.nextBtnDown();
        Assert.Equal("3", fmlx.lblIndex.text);
        fmlx.yesBtnDown();
        fmlx.yesBtnDown();
        AppRun.Settle();
        // 2 yes of 4 -> 50% -> 放任型, score 1 + 2*4/4 = 3
        Assert.Equal(ParentScenesManager.Scene_GameFmlxResult, Application.loadedLevelName);
        UIParentFmlxResult result = AppRun.Screen<UIParentFmlxResult>();
        Assert.Equal("放任型", result.sptType.spriteName);
        Assert.Equal(3, result.degreeGo.GetComponentsInChildren<UISprite>().Length);

        result.btnDetailDown();
        AppRun.Settle();
        UIParentFmlxResultDetail detail = AppRun.Screen<UIParentFmlxResultDetail>();
        Assert.Equal("2", detail.lblYesNum.text);
        Assert.Equal("2", detail.lblNoNum.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job22_WtpgsAnswersThenResultAndDetail()
    {
        LoggedInOnMethods();
        OpenMethod("1");
        StartGame("1", ParentScenesManager.Scene_GameFmlx);
        PlayFmlx();
        AppRun.Screen<UIParentFmlxResult>().btnNextDown();   // on to the method's next game
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsIntro, Application.loadedLevelName);
        AppRun.Screen<UIParentWtpgsIntro>().NextBtnDown();
        AppRun.Settle();
        UIParentWtpgs game = AppRun.Screen<UIParentWtpgs>();
        Assert.Equal("玩具被弟弟抢了, 该谁解决?", UIUtilPlain(game.lblQuestionContent.text));
        game.answerBtnYesDown();   // 孩子: right
        Assert.Equal("孩子的作业忘带了, 妈妈要送去吗?", UIUtilPlain(game.lblQuestionContent.text));
        game.answerBtnYesDown();   // 是: wrong
        game.answerBtnYesDown();   // 孩子: right
        game.answerBtnNoDown();    // 不应该: wrong
        AppRun.Settle();
        // 2 of 4 right: band B
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsResult, Application.loadedLevelName);
        UIParentWtpgsResult result = AppRun.Screen<UIParentWtpgsResult>();
        Assert.Equal("B", result.sptTitle.spriteName);
        Assert.Equal("你大多能分清问题归属", UIUtilPlain(result.lblContent.text));

        result.showDetail();
        AppRun.Settle();
        UIParentWtpgsResultDetailItem[] rows = Object.FindObjectsOfType<UIParentWtpgsResultDetailItem>();
        Assert.Equal(new[] { "正确", "错误", "正确", "错误" }, rows.OrderBy(r => int.Parse(r.lblIndex.text)).Select(r => r.sptRight.spriteName));
        Assert.Equal("不应该", UIUtilPlain(rows.First(r => r.lblIndex.text == "4").lblYourContent.text));

        ReopenMethod("1");
        Review("2", ParentScenesManager.Scene_GameWtpgsResult);
        Assert.Equal("B", AppRun.Screen<UIParentWtpgsResult>().sptTitle.spriteName);
        Assert.Equal(4, ParentGameWtpgsManager.getInstance().itemShowList.Count(i => i.choiseAnswer > 0));
        Assert.Empty(Engine.Exceptions);
    }
}
