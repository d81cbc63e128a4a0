using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 19 to 26: methods, the method detail and the six games, played through the player's table.</summary>
public class GameJobTests
{
    /// <summary>Starts the app as a new install, registers a fresh phone (a user with no game played) and opens the method list.</summary>
    static void LoggedInOnMethods()
    {
        AppRun.StartApp(true);
        AppRun.NewUser();
        AppRun.Load(ParentScenesManager.Scene_Method);
    }

    /// <summary>
    /// The row's method id is read from its non-public methodData field.
    /// </summary>
    static UIParentMethodItem MethodRow(string id) =>
        Object.FindObjectsOfType<UIParentMethodItem>().First(i => Field<ParentMethod>(i, "methodData").id == id);

    /// <summary>
    /// Only non-public instance fields are found. A wrong name makes GetField return null, so the
    /// read throws.
    /// </summary>
    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

    static UIParentGameItem GameRow(string gameId) =>
        Object.FindObjectsOfType<UIParentGameItem>().First(i => i.gameInfo.id == gameId);

    static void OpenMethod(string id)
    {
        MethodRow(id).GotoMethodDetail();
        AppRun.Settle();
        // The check after the settle proves that the scene really loaded, not just that the tap
        // ran.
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
        // Four answers cover every item, and the last one opens the result.
        for (int i = 0; i < 4; i++) fmlx.yesBtnDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameFmlxResult, Application.loadedLevelName);
    }

    /// <summary>Answers every wtpgs item with the first answer; the result page opens.</summary>
    static void PlayWtpgs()
    {
        AppRun.Screen<UIParentWtpgsIntro>().NextBtnDown();
        AppRun.Settle();
        for (int i = 0; i < 4; i++) AppRun.Screen<UIParentWtpgs>().answerBtnYesDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameWtpgsResult, Application.loadedLevelName);
    }

    /// <summary>Taps a type toggle (0: none) and the word buttons (1-based places in the word list) of xnal or rnl, then 下一个.</summary>
    static void Answer(MonoBehaviour screen, GameObject types, GameObject words, int type, params int[] picks)
    {
        // SendMessage reaches the handlers by name, so one helper serves both xnal and rnl. Type N
        // is the child "TypeN".
        if (type > 0) screen.SendMessage("typeDown", types.transform.Find("Type" + type).gameObject);
        // Words are matched by itemID rather than by child order, because the picks are places in
        // the word list.
        foreach (int w in picks) words.GetComponentsInChildren<UIParentXnalChoseItem>().First(i => i.itemID == w).onButtonDown();
        screen.SendMessage("nextBtnDown");
        AppRun.Settle();
    }

    /// <summary>Plays a txy scene down the tree, taking the given answer (0-based) at each step; the result page opens.</summary>
    static void PlayTxy(params int[] answers)
    {
        UIParentTxy txy = AppRun.Screen<UIParentTxy>();
        foreach (int a in answers)
        {
            // The answers appear over several frames, so the helper waits until the list is shown
            // and the chosen label has text before tapping.
            AppRun.Until(() => txy.answerListGo.activeSelf && txy.answerTalkLblList[a].text != "");
            txy.answerTalkBtnDown(txy.answerTalkBtnList[a].gameObject);
        }
        // The result button appears only once the talk reaches a leaf.
        AppRun.Until(() => txy.btnResult.activeSelf);
        txy.resultDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameTxyResult, Application.loadedLevelName);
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
        // The log is cleared so that the request check below sees only what this tap sent.
        AppRun.ClearLog();
        GameRow(gameId).ShowResultDown();
        AppRun.Settle();
        Assert.Contains("lesson/lastGameResult -> 100000", AppRun.Log);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    static string Tip() => AppRun.Popup(UIParentComfirm.instance.tipsGo);

    [Fact]
    public void Job19_BrowseMethodsAndOpenEachType()
    {
        AppRun.StartApp(true);   // a guest is asked to log in before the dialogues
        // The cache names a picture by the GetHashCode of its full URL, worked out the same way
        // here. Deleting that file forces the row to download it.
        File.Delete(Application.persistentDataPath + "/ImageCache/" + AppRun.Backend.Replace("/SDKService/service/", "/files/m5.png").GetHashCode());
        AppRun.ClearLog();
        AppRun.Load(ParentScenesManager.Scene_Method);
        AppRun.Until(() => AppRun.Log.Contains("GET /files/m5.png "));
        // The picture is downloaded exactly once, even though the page settles over many frames.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(AppRun.Log, "GET /files/m5.png "));   // a row downloads its picture once
        MethodRow("5").GotoMethodDetail();
        AppRun.Settle();
        Assert.StartsWith("获得更专业的内容服务需先登录", AppRun.Popup(UIParentComfirm.instance.comfirmGo));
        Assert.Equal(ParentScenesManager.Scene_Method, Application.loadedLevelName);
        // The 立即登录 button is the one named lb_Cancel.
        GameObject login = UIParentComfirm.instance.comfirmGo.transform.Find("lb_Cancel").gameObject;   // 立即登录
        UIEventListener.Get(login).onClick(login);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_Login, Application.loadedLevelName);
        // The method list is made the key scene, so logging in returns there.
        Assert.Equal(ParentScenesManager.Scene_Method, ParentScenesManager.getInstance().getKeyScene());

        LoggedInOnMethods();
        // While currentMethodID is null the page asks the backend for the list, which the two log
        // checks below depend on.
        ParentMethodManager.getInstance().currentMethodID = null;   // no method opened yet: the page asks for the list
        AppRun.ClearLog();
        AppRun.Load(ParentScenesManager.Scene_Method);
        Assert.Contains("method/listMethod -> 100000", AppRun.Log);
        Assert.Contains("logtype=methodList", AppRun.Log);
        Assert.Equal(6, Object.FindObjectsOfType<UIParentMethodItem>().Length);
        Assert.Equal("倾听三步法", UIUtilPlain(MethodRow("1").lbName.text));

        OpenMethod("1");
        AppRun.Load(ParentScenesManager.Scene_Method);

        AppRun.ClearLog();
        MethodRow("4").GotoMethodDetail();
        AppRun.Settle();
        // Method 4 opens a web page instead of a method detail.
        Assert.Equal("parentWebView", Application.loadedLevelName);
        Assert.EndsWith("/files/page.html", UIWebView.webViewUrl);

        AppRun.Load(ParentScenesManager.Scene_Method);
        MethodRow("5").GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TalkIntroPage, Application.loadedLevelName);
        Assert.Contains("dialogueInfo/listDialogueInfo -> 100000", AppRun.Log);
        Assert.Empty(Engine.Exceptions);

        AppRun.Load(ParentScenesManager.Scene_Method);
        MethodRow("6").GotoMethodDetail();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);
        Assert.Equal("1", ParentTestManager.getInstance().currentTestId);

        AppRun.Load(ParentScenesManager.Scene_Method);
        // GotoTest loads the scene named "Test", which has no constant in ParentScenesManager.
        AppRun.Screen<UIParentMethod>().GotoTest();
        AppRun.Settle();
        Assert.Equal("Test", Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// This strips the [b] and [/b] markup: "[b]x[/b]" becomes "x".
    /// </summary>
    static string UIUtilPlain(string s) => System.Text.RegularExpressions.Regex.Replace(s, "\\[/?b\\]", "");

    [Fact]
    public void Job20_MethodDetailRowsAndStates()
    {
        LoggedInOnMethods();
        OpenMethod("1");
        Assert.Equal("倾听三步法", UIUtilPlain(AppRun.Screen<UIParentMethodDetail>().lbTitle.text));
        // Only a method's first game can be started at the start; finishing a game unlocks the
        // next one.
        Assert.Equal(new[] { GameState.Start, GameState.Lock, GameState.Lock },
            new[] { "1", "2", "3" }.Select(id => GameRow(id).gameInfo.status));
        Assert.True(GameRow("1").btn_Start.gameObject.activeSelf);
        Assert.True(GameRow("2").spt_Start.gameObject.activeSelf);

        // Analytics events are cleared so that the check below sees only the EventBegin of this
        // start.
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
        Close();
        GameRow("1").ReviewDown();   // 重玩
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameFmlx, Application.loadedLevelName);
        // 重玩 starts again at item 1 instead of showing the old result.
        Assert.Equal("1", AppRun.Screen<UIParentFmlx>().lblIndex.text);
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
        // A yes or no moves on to the next item, so two answers bring the page to item 3.
        fmlx.noBtnDown();
        Assert.Equal("3", fmlx.lblIndex.text);
        fmlx.preBtnDown();
        fmlx.preBtnDown();
        Assert.Equal("1", fmlx.lblIndex.text);
        fmlx.noBtnDown();   // changes item 1 to no and moves on
        // Next skips item 2 because it already has an answer.
        fmlx.nextBtnDown();
        Assert.Equal("3", fmlx.lblIndex.text);
        fmlx.yesBtnDown();
        fmlx.yesBtnDown();
        AppRun.Settle();
        // 2 yes of 4 -> 50% -> 放任型, score 1 + 2*4/4 = 3
        Assert.Equal(ParentScenesManager.Scene_GameFmlxResult, Application.loadedLevelName);
        // The string holds one entry per item in item order, with 1 for yes and 2 for no.
        Assert.Equal("1:2|2:2|3:1|4:1", ParentGameFmlxManager.getInstance().progressStr);
        UIParentFmlxResult result = AppRun.Screen<UIParentFmlxResult>();
        Assert.Equal("放任型", result.sptType.spriteName);
        // A score of 3 is drawn as three sprites.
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
        // FindObjectsOfType returns objects in no fixed order, so the rows are sorted by their
        // index label first.
        Assert.Equal(new[] { "正确", "错误", "正确", "错误" }, rows.OrderBy(r => int.Parse(r.lblIndex.text)).Select(r => r.sptRight.spriteName));
        Assert.Equal("不应该", UIUtilPlain(rows.First(r => r.lblIndex.text == "4").lblYourContent.text));

        ReopenMethod("1");
        Review("2", ParentScenesManager.Scene_GameWtpgsResult);
        Assert.Equal("B", AppRun.Screen<UIParentWtpgsResult>().sptTitle.spriteName);
        // The review restores all four choices onto the items.
        Assert.Equal(4, ParentGameWtpgsManager.getInstance().itemShowList.Count(i => i.choiseAnswer > 0));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job23_XnalTypesAndWordsAtEachDifficulty()
    {
        LoggedInOnMethods();
        OpenMethod("1");
        StartGame("1", ParentScenesManager.Scene_GameFmlx);
        PlayFmlx();
        AppRun.Screen<UIParentFmlxResult>().btnNextDown();
        AppRun.Settle();
        PlayWtpgs();
        ParentGameXnalManager.EMOTION_WORDS = new string[0];   // an empty word list is fetched again
        AppRun.Screen<UIParentWtpgsResult>().nextBtnDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameXnal, Application.loadedLevelName);
        UIParentXnal x = AppRun.Screen<UIParentXnal>();
        GameObject t = x.emotionTypeRoot, w = x.emotionWordsRoot;
        Assert.Equal("孩子拿到了新玩具", UIUtilPlain(x.lblTitle.text));
        Assert.Equal("开心", UIUtilPlain(w.transform.Find("Word1/LabelWord").GetComponent<UILabel>().text));

        Answer(x, t, w, 1);
        Assert.Equal("请选择情绪和具体情绪词语", Tip());
        Engine.RunFrames(30);
        // The 30 frames here and the 45 below make the first tip's 2.5 s, so the tip still showing
        // belongs to the second tap.
        Answer(x, t, w, 0);              // asked again a second later: that tip gets its own 2.5 s
        Engine.RunFrames(45);
        Assert.Equal("请选择情绪和具体情绪词语", Tip());
        Answer(x, t, w, 0, 1);           // 开心: right
        Assert.Equal("例2", x.lblIndex.text);
        Answer(x, t, w, 3, 7);           // 害怕: wrong (难过)
        // Difficulty 1 ends after two items and shows its own result panel.
        Assert.True(x.goResultDifficule1.activeSelf);
        x.nextDifficult();
        Assert.Equal("条幅2文字-双选", x.sptChoseTip.spriteName);
        // A single word at difficulty 2 is refused with a tip, and that pick stays selected.
        Answer(x, t, w, 3, 8);
        Assert.Equal("请选择两个具体情绪词语", Tip());
        Answer(x, t, w, 0, 5);           // with 委屈 kept: 委屈 生气, right
        Answer(x, t, w, 2, 3, 4);        // 平静 无聊: right
        Assert.True(x.goResultDifficule2.activeSelf);
        x.nextDifficult();
        Assert.False(x.emotionTypeRoot.activeSelf);   // difficulty 3: every word, no type
        Answer(x, t, w, 0, 2, 1);        // 兴奋 开心: wrong
        // 3 of 5 right
        Assert.Equal(ParentScenesManager.Scene_GameXnalResult, Application.loadedLevelName);
        // Each entry is id:type@word places. The places are joined by _ in ascending order ("5_8"
        // although 8 was tapped first), and the type is 0 at difficulty 3.
        Assert.Contains("1:1@1|2:3@7|3:3@5_8|4:2@3_4|5:0@1_2", ParentGameXnalManager.getInstance().progressStr);
        UIParentXnalResult result = AppRun.Screen<UIParentXnalResult>();
        Assert.Equal("2", UIUtilPlain(result.lblScore.text));
        Assert.Equal("你能看出孩子的大部分情绪", UIUtilPlain(result.lblContent.text));
        result.btnDetailDown();
        AppRun.Settle();
        UIParentXnalResultDetailItem[] rows = Object.FindObjectsOfType<UIParentXnalResultDetailItem>().OrderBy(r => r.lblIndex.text).ToArray();
        // The first two rows are the easy items and the last three the hard ones.
        Assert.Equal(new[] { "正确", "错误" }, rows.Take(2).Select(r => r.sptRight_easy.spriteName));
        Assert.Equal(new[] { "正确", "正确", "错误" }, rows.Skip(2).Select(r => r.sptRight_hard.spriteName));
        Assert.Equal("负性 生气 委屈", UIUtilPlain(rows[2].lblRightContent_hard.text));
        Assert.Equal("负性 生气 委屈", UIUtilPlain(rows[2].lblYourContent_hard.text));

        ReopenMethod("1");
        // The list is emptied again so that the restored word places are turned into words from a
        // freshly fetched list.
        ParentGameXnalManager.EMOTION_WORDS = new string[0];
        Review("3", ParentScenesManager.Scene_GameXnalResult);
        Assert.Equal("2", UIUtilPlain(AppRun.Screen<UIParentXnalResult>().lblScore.text));
        // The restored choice holds words, not their places.
        Assert.Equal(new[] { "委屈", "生气" }, ParentGameXnalManager.getInstance().itemList_show[2].emotionWordsSelected.OrderBy(s => s));

        // Played again: three right in a row end the game early; only the answered items are sent and shown.
        ReopenMethod("1");
        StartGame("3", ParentScenesManager.Scene_GameXnal);
        x = AppRun.Screen<UIParentXnal>();
        t = x.emotionTypeRoot; w = x.emotionWordsRoot;
        Answer(x, t, w, 1, 1);           // 开心
        Answer(x, t, w, 3, 6);           // 难过
        x.nextDifficult();
        Answer(x, t, w, 3, 5, 8);        // 生气 委屈: the third right
        Assert.Equal(ParentScenesManager.Scene_GameXnalResult, Application.loadedLevelName);
        // Only the three answered items are in the string.
        Assert.Equal("1:1@1|2:3@6|3:3@5_8", ParentGameXnalManager.getInstance().progressStr);
        Assert.Equal("3", UIUtilPlain(AppRun.Screen<UIParentXnalResult>().lblScore.text));
        AppRun.Screen<UIParentXnalResult>().btnDetailDown();
        AppRun.Settle();
        Assert.Equal(new[] { "正确", "正确" }, Object.FindObjectsOfType<UIParentXnalResultDetailItem>().Where(r => r.goEasy.activeSelf).Select(r => r.sptRight_easy.spriteName));
        Assert.Equal("正确", Object.FindObjectsOfType<UIParentXnalResultDetailItem>().Single(r => r.goHard.activeSelf).sptRight_hard.spriteName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job24_TxyDownTheTreeThenASecondScene()
    {
        LoggedInOnMethods();
        OpenMethod("2");
        // On the first play the game opens scene 1 directly; later plays go through the scene
        // list.
        StartGame("4", ParentScenesManager.Scene_GameTxy);   // first play: scene 1 at once
        PlayTxy(0, 0);                                       // 你一定很难过吧 (2), 能和妈妈说说吗 (2)
        Assert.Contains("gameResult/game4Result -> 100000", AppRun.Log);
        UIParentTxyResult result = AppRun.Screen<UIParentTxyResult>();
        Assert.Equal("A", result.sptScore.spriteName);
        Assert.Equal("孩子觉得你懂他", UIUtilPlain(result.lblContent.text));
        result.btnDetailDown();
        AppRun.Settle();
        UIParentTxyResultDetail detail = AppRun.Screen<UIParentTxyResultDetail>();
        Assert.Equal(new[] { "你一定很难过吧", "能和妈妈说说吗" }, detail.lblChoises.Take(2).Select(l => UIUtilPlain(l.text)));
        Assert.Equal("继续保持倾听", detail.lblExplain.text);

        Close();
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
        Assert.True(GameRow("4").btn_MorePractice.gameObject.activeSelf);
        Assert.Equal(GameState.Start, GameRow("5").gameInfo.status);
        GameRow("4").MorePracticeDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameTxyList, Application.loadedLevelName);
        UIParentTxyListItem[] rows = Object.FindObjectsOfType<UIParentTxyListItem>().OrderBy(r => r.lblIndex.text).ToArray();
        // A scene already played has no start button; the next scene does.
        Assert.Equal(new[] { false, true }, rows.Select(r => r.goStart.activeSelf));
        rows[1].startDown();
        AppRun.Settle();
        PlayTxy(1);                                          // 马上睡觉 (0)
        Assert.Equal("C", AppRun.Screen<UIParentTxyResult>().sptScore.spriteName);

        Close();
        GameRow("4").MorePracticeDown();
        AppRun.Settle();
        rows = Object.FindObjectsOfType<UIParentTxyListItem>().OrderBy(r => r.lblIndex.text).ToArray();
        // Scene 2, which was just played, can now be reviewed, and reviewing scene 1 brings back
        // its own first result, A.
        Assert.True(rows[1].goReview.activeSelf);
        rows[0].reviewDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameTxyResult, Application.loadedLevelName);
        result = AppRun.Screen<UIParentTxyResult>();
        Assert.Equal("A", result.sptScore.spriteName);
        result.btnDetailDown();
        AppRun.Settle();
        Assert.Equal("能和妈妈说说吗", UIUtilPlain(AppRun.Screen<UIParentTxyResultDetail>().lblChoises[1].text));
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A fresh user plays txy (game 4) of method 2, whose next game is rnl.</summary>
    static void ToRnl()
    {
        LoggedInOnMethods();
        OpenMethod("2");
        StartGame("4", ParentScenesManager.Scene_GameTxy);
        PlayTxy(1);
        AppRun.Screen<UIParentTxyResult>().btnNextDown();
        AppRun.Settle();
    }

    [Fact]
    public void Job25_RnlTypesAndWordsThenScore()
    {
        ToRnl();
        Assert.Equal(ParentScenesManager.Scene_GameRnl, Application.loadedLevelName);
        UIParentRnl r = AppRun.Screen<UIParentRnl>();
        GameObject t = r.emotionTypeRoot, w = r.emotionWordsRoot;
        Assert.Equal("孩子把牛奶洒了一地", r.lblTitle.text);
        Assert.Equal("沮丧", w.transform.Find("Word1/SpriteTitle").GetComponent<UISprite>().spriteName);

        // With no type picked the tip is 还没有答题呢！. Type 1 needs no word, and type 2 needs a word.
        Answer(r, t, w, 0);
        Assert.Equal("还没有答题呢！", Tip());
        Answer(r, t, w, 1);              // calm
        Assert.Equal("例2", r.lblIndex.text);
        Answer(r, t, w, 2);
        Assert.Equal("请选择具体情绪词语", Tip());
        Answer(r, t, w, 0, 3);           // 懊恼
        Answer(r, t, w, 1);
        Answer(r, t, w, 2, 1);           // 沮丧
        // 2 calm of 4: 50
        Assert.Equal(ParentScenesManager.Scene_GameRnlResult, Application.loadedLevelName);
        Assert.Contains("gameResult/game5Result -> 100000", AppRun.Log);
        // A type 1 entry has no word part, and a type 2 entry carries its word after @.
        Assert.Equal("1:1|2:2@3|3:1|4:2@1", ParentGameRnlManager.getInstance().getProgressContent());
        UIParentRnlResult result = AppRun.Screen<UIParentRnlResult>();
        Assert.Equal("50", UIUtilPlain(result.lblScore.text));
        Assert.Equal("你有一定的忍耐力", UIUtilPlain(result.lblContent.text));

        ReopenMethod("2");
        Review("5", ParentScenesManager.Scene_GameRnlResult);
        Assert.Equal("50", UIUtilPlain(AppRun.Screen<UIParentRnlResult>().lblScore.text));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job26_WxxThreeChoicesThenResultAndLearn()
    {
        ToRnl();
        UIParentRnl r = AppRun.Screen<UIParentRnl>();
        // Four answers of type 1 finish the game.
        for (int i = 0; i < 4; i++) Answer(r, r.emotionTypeRoot, r.emotionWordsRoot, 1);
        AppRun.Screen<UIParentRnlResult>().btnNextDown();    // back to the method detail
        AppRun.Settle();
        StartGame("6", ParentScenesManager.Scene_GameWxxIntro);
        string heard = null;   // what a listener of the content's event reads
        // The handler reads wxxBehavior2 while event 1007 is being sent, so the check below proves
        // the content is set before the event fires.
        ParentEventManager.Instance.AddEvent("1007", (name, args) => heard = ParentGameWxxManager.getInstance().wxxBehavior2);
        AppRun.Screen<UIParentWxxIntro>().NextBtnDown();
        AppRun.Settle();
        Assert.Equal("我看到玩具在地上", heard);
        Assert.Equal(ParentScenesManager.Scene_GameWxx, Application.loadedLevelName);
        UIParentWxx wxx = AppRun.Screen<UIParentWxx>();
        Assert.Equal("我看到玩具在地上", wxx.lb_Behavior2.text);
        System.Func<string, UIToggle> toggle = n => wxx.transform.Find(n).GetComponent<UIToggle>();
        toggle("Behavior_1").value = true;
        toggle("Feel_1").value = true;
        wxx.NextBtnDown();
        // With the Affect choice still missing, no result is made.
        Assert.Equal("请选择全部选项后，才能生成对话", Tip());
        toggle("Affect_1").value = true;
        toggle("Behavior_2").value = true;   // the other behaviour instead
        // The behaviour toggles are exclusive, so picking Behavior_2 clears Behavior_1.
        Assert.False(toggle("Behavior_1").value);
        wxx.NextBtnDown();
        AppRun.Settle();
        // "2@1@1" is the right I-message
        Assert.Equal(ParentScenesManager.Scene_GameWxxResult, Application.loadedLevelName);
        UIParentWxxResult result = AppRun.Screen<UIParentWxxResult>();
        Assert.True(result.rightResultGo.activeSelf);
        Assert.False(result.wrongResultGo.activeSelf);
        Assert.Equal("描述", result.lb_Behavor2.text);
        Assert.Equal("说出看到的事实", result.lb_Behavor2Resolve.text);
        result.playRightSoundDown();
        AppRun.Settle();
        Assert.Contains(AudioSource.Played, c => c.name.EndsWith("man.mp3"));

        result.nextDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_GameWxxLearn, Application.loadedLevelName);
        Assert.Equal(new[] { "什么是我信息", "描述行为", "说出感受", "说出影响", "完整的我信息", "常见错误" },
            Enumerable.Range(1, 6).Select(i => UIUtilPlain(GameObject.Find("Label_content_" + i).GetComponent<UILabel>().text)));
        GameObject play = GameObject.Find("Button_play_3"), four = GameObject.Find("Button_play_4");
        UIEventListener.Get(play).onClick(play);
        UIEventListener.Get(four).onClick(four);   // ignored while 3 still loads
        AppRun.Settle();
        Assert.Contains(AudioSource.Played, c => c.name.EndsWith("/files/l3.mp3"));
        // A tap is ignored while a clip plays, so the test waits for isPlaying to clear before
        // tapping 4.
        AppRun.Until(() => !Field<bool>(AppRun.Screen<UIParentWxxLearn>(), "isPlaying"));
        UIEventListener.Get(four).onClick(four);
        AppRun.Settle();
        Assert.EndsWith("/files/l4.mp3", AudioSource.Played.Last().name);
        AppRun.Screen<UIParentWxxLearn>().nextDown();   // the method's last game: back to its detail
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
        Assert.True(new[] { "4", "5", "6" }.All(id => GameRow(id).gameInfo.status == GameState.Over));
        Assert.Empty(Engine.Exceptions);
    }
}

/// <summary>How each game manager builds the choices string that its result request sends, and restores a past one (查看结果).</summary>
public class GameManagerRulesTests
{
    /// <summary>
    /// Single quotes keep the JSON readable inside C# strings and are turned into double quotes
    /// here.
    /// </summary>
    static LitJson.JsonData J(string json) => LitJson.JsonMapper.ToObject(json.Replace('\'', '"'));

    [Fact]
    public void FmlxKeepsOneAnswerPerItemInFirstAnswerOrderAndCountsARestoredOne()
    {
        ParentGameFmlxManager m = new ParentGameFmlxManager();
        m.init();
        m.initContentFromJson(J("[{'id':'7','name':'a','positiveResolve':'p','negativeResolve':'n'},{'id':'9','name':'b','positiveResolve':'p','negativeResolve':'n'}]"));
        m.setProgress("7", 1);
        m.setProgress("9", 2);
        // Answering an item again replaces its answer but keeps its first place in the string.
        m.setProgress("7", 2);   // back to the first item, answered again
        Assert.Equal("7:2|9:2", m.getProgressContent());
        Assert.Equal("7:2|9:2", m.progressStr);

        // No content is loaded here, so the counts come from the string alone: id 4 counts, and
        // choice 1 occurs twice.
        ParentGameFmlxManager past = new ParentGameFmlxManager { progressStr = "7:1|9:2|4:1" };
        past.initProgressFromStr();
        Assert.Equal(2, past.getChoiseItemNum(1));
        Assert.Equal(1, past.getChoiseItemNum(2));
    }

    const string Wtpgs = "{'easyDescription':null,'diffDescription':'d','contentList':[" +
        "{'id':3,'question':'q3','answer1':'c','answer2':'m','rightAnswer':'c','mode':1,'dialog':'c:1:x|m:y','analysis':'a'}," +
        "{'id':8,'question':'q8','answer1':'s','answer2':'ns','rightAnswer':'ns','mode':2,'dialog':'m:z','analysis':'b'}]}";

    [Fact]
    public void WtpgsSendsIdChoiceAndModeAndRestoresTheChoicesOntoTheItems()
    {
        ParentGameWtpgsManager m = new ParentGameWtpgsManager();
        m.init();
        m.initShowListFromJson(J(Wtpgs));
        // A null easyDescription becomes an empty string.
        Assert.Equal(string.Empty, m.easyDes);
        // Mode 1 maps to answer type 1 and mode 2 to answer type 3.
        Assert.Equal(new[] { 1, 3 }, m.itemShowList.Select(i => i.itemAnswerType));
        m.itemShowList[0].choiseAnswer = 1;
        m.itemShowList[1].choiseAnswer = 1;
        // Each entry is id:choice:mode, in the order of the content list.
        Assert.Equal("3:1:1|8:1:2", m.getProgressContent());
        m.itemShowList[1].choiseAnswer = 2;
        Assert.True(m.isRoundPass());   // both of the round's answers right

        // The saved entries are in a different order from the content and are matched back to the
        // items by id.
        ParentGameWtpgsManager past = new ParentGameWtpgsManager { progressStr = "8:2:2|3:2:1" };
        past.init();
        past.initShowListFromJson(J(Wtpgs));
        past.initProgressFromStr();
        past.handleShowList();
        Assert.Equal(new[] { false, true }, past.itemShowList.Select(i => i.isChoiseRight));
        // The restored choices show their labels: choice 2 of item 3 shows 妈妈, a wrong answer.
        Assert.Equal(new[] { "妈妈", "不应该" }, past.itemShowList.Select(i => i.choiseAnswerStr));
    }

    const string Xnal = "[{'id':1,'question':'q','type':'1','words':'1','point':1,'analysis':'a'}," +
        "{'id':4,'question':'q','type':'3','words':'2@3','point':2,'analysis':'a'},{'id':6,'question':'q','type':'','words':'1@3','point':3,'analysis':'a'}]";

    [Fact]
    public void XnalSendsTypeAndWordPlacesAndRestoresThemAsWords()
    {
        ParentGameXnalManager.EMOTION_WORDS = new[] { "开心", "生气", "委屈" };
        ParentGameXnalManager m = new ParentGameXnalManager();
        m.init();
        m.initListShowFromJson(J(Xnal));
        m.setClick(1, new List<int> { 1 });
        m.next();
        m.setClick(3, new List<int> { 2, 3 });
        // continueRightNum counts answers right in a row, and one wrong answer resets it to 0.
        Assert.Equal(2, m.continueRightNum);
        m.next();
        m.setClick(0, new List<int> { 1, 2 });
        Assert.Equal(0, m.continueRightNum);
        Assert.True(m.isFistStepOver() == false && m.isOver());
        Assert.Equal("1:1@1|4:3@2_3|6:0@1_2", m.getProgressContent());

        ParentGameXnalManager past = new ParentGameXnalManager { progressStr = "1:2@2|4:3@2_3|6:0@1_3" };
        past.init();
        past.initListShowFromJson(J(Xnal));
        past.initProgressFromStr();
        // Type 2 restores as 中性 and 3 as 负性; a type of 0 gives an empty string.
        Assert.Equal(new[] { "中性", "负性", "" }, past.itemList_show.Select(i => i.emotionTypeSelected));
        Assert.Equal(new[] { "生气", "委屈" }, past.itemList_show[1].emotionWordsSelected);
        // Item 1 is wrong because its type and word are both off the right answer "1"; items 4 and
        // 6 match theirs.
        Assert.Equal(new[] { false, true, true }, past.itemList_show.Select(i => i.isSelectedRight));
        past.progressStr = "6:3@";   // a type with no word, as the save writes it
        past.initProgressFromStr();
        Assert.Empty(past.itemList_show[2].emotionWordsSelected);
    }

    [Fact]
    public void TxySendsTheTalkAndItsPathAndRestoresThePathsNodes()
    {
        ParentGameTxyManager.treeData = new[] { "5,0,,c:a,q,1|2,0", "5,1,yes,m:b,q,3,2", "5,2,no,m:c,,,0", "5,3,ok,c:2:d,,,1" };
        ParentGameTxyManager m = new ParentGameTxyManager { talkID = "5" };
        m.initTalkManager();
        Assert.Equal(new[] { "yes", "no" }, m.talkTree.currentNodeChildList.Select(n => n.answerBtnContent));
        // Each call takes the chosen node's id as the next step of the path.
        m.setProgress(1);
        m.setProgress(3);
        // The string is the talk id, then the node ids of the path joined by @.
        Assert.Equal("5:1@3", m.getProgressContent());

        ParentGameTxyManager past = new ParentGameTxyManager { progressStr = "5:2" };
        // The restore reads the path nodes from the static tree data alone, with no
        // initTalkManager call.
        Assert.Equal(new[] { "no" }, past.getShowItemFromProgressStr().Select(n => n.answerBtnContent));
        Assert.True(past.talkTree.nodelist.getValue(2).isLeaf);
    }

    [Fact]
    public void RnlAndWxxSendTheirChoices()
    {
        ParentGameRnlManager rnl = new ParentGameRnlManager();
        rnl.init();
        rnl.initListShowFromJson(J("[{'id':1,'name':'a'},{'id':2,'name':'b'},{'id':5,'name':'c'}]"));
        rnl.setClick(1, new List<int>());
        rnl.next();
        rnl.setClick(2, new List<int> { 3, 5 });
        rnl.next();
        // Words are kept only with type 2, so this entry is just "5:3".
        rnl.setClick(3, new List<int> { 4 });   // words count only with type 2
        Assert.True(rnl.isOver());
        Assert.Equal("1:1|2:2@3_5|5:3", rnl.getProgressContent());

        ParentGameWxxManager wxx = new ParentGameWxxManager { choise1 = 2, choise2 = 1, choise3 = 1 };
        Assert.Equal("2@1@1", wxx.getProgressContent());
        wxx.init();
        // init resets all three choices to 0.
        Assert.Equal("0@0@0", wxx.getProgressContent());
    }
}
