/*
 * Exercises navigation through the running app: the bottom tabs, the header's back and right
 * buttons, Escape, the web view, then the daily training screens and task cards. Goes runs an
 * action, waits until the named scene is loaded and lets the app settle, so every step starts on a
 * fully built page. The confirm helpers read the popup's text and press its OK handler directly.
 * Assertions check both the loaded level and ParentScenesManager's stack, which lists the top
 * scene first. Each test restarts the app and checks that no engine exception was raised.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 36: the bottom tabs, the header's back, right and close buttons, Escape, the web view.</summary>
public class NavigationJobTests
{
    static ParentScenesManager Scenes { get { return ParentScenesManager.getInstance(); } }

    static void Goes(System.Action tap, string scene)
    {
        tap();
        // Waiting on the level name, not only settling, covers scene changes that finish a few
        // frames later.
        AppRun.Until(() => Application.loadedLevelName == scene);
        AppRun.Settle();
    }

    static UIParentComfirm Confirm { get { return UIParentComfirm.instance; } }
    static string ConfirmText { get { return AppRun.Popup(Confirm.comfirmGo); } }
    /// <summary>
    /// Calls OK's click handler without settling; callers wrap it in Goes when it changes scene.
    /// </summary>
    static void ConfirmOk() { GameObject ok = Confirm.comfirmGo.transform.Find("lb_OK").gameObject; UIEventListener.Get(ok).onClick(ok); }

    [Fact]
    public void BottomTabsOpenTheirPagesAndMySendsAGuestToLogin()
    {
        AppRun.StartApp(true);
        UIToggle[] tabs = AppRun.Screen<UIParentBottomTab>().GetComponentsInChildren<UIToggle>();
        // A fresh start selects the first tab, the home page.
        Assert.True(tabs[0].value);

        Goes(() => AppRun.Screen<UIParentBottomTab>().button1Down(), ParentScenesManager.Scene_TestList);
        Assert.True(AppRun.Screen<UIParentBottomTab>().GetComponentsInChildren<UIToggle>()[1].value);
        Goes(() => AppRun.Screen<UIParentBottomTab>().button2Down(), ParentScenesManager.Scene_Method);
        Assert.True(AppRun.Screen<UIParentBottomTab>().GetComponentsInChildren<UIToggle>()[2].value);
        // After two tab switches the stack holds only the method page, so a tab page replaces what
        // was below it.
        Assert.Equal(new[] { ParentScenesManager.Scene_Method }, Scenes.scenesStack.ToArray());
        Goes(() => AppRun.Screen<UIParentBottomTab>().button0Down(), ParentScenesManager.Scene_FirstPage);
        Assert.Equal(0, UIParentBottomTab.index);

        Goes(() => AppRun.Screen<UIParentBottomTab>().button3Down(), ParentScenesManager.Scene_Login);
        // A guest who taps My lands on the login page with the home page marked as the key scene
        // to come back to.
        Assert.Equal(ParentScenesManager.Scene_FirstPage, Scenes.getKeyScene());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HeaderBackWalksTheStackAndAsksFirstInsideGamesAndTests()
    {
        AppRun.StartApp(true);
        AppRun.NewUser();
        // A test: the list's item, the intro's start, then back asks first.
        Goes(() => AppRun.Screen<UIParentBottomTab>().button1Down(), ParentScenesManager.Scene_TestList);
        // Skips any item placed directly under the list's own transform and takes one from the
        // rows below it.
        UIParentTestListItem item = Object.FindObjectsOfType<UIParentTestListItem>().First(i => i.transform.parent != AppRun.Screen<UIParentTestList>().transform);
        Goes(() => item.gotoTest(item.gameObject), ParentScenesManager.Scene_TestIntro);
        Goes(() => AppRun.Screen<UIParentTestIntro>().StartDown(), ParentScenesManager.Scene_Test);
        // Listed top first: the test page above its intro above the test list.
        Assert.Equal(new[] { ParentScenesManager.Scene_Test, ParentScenesManager.Scene_TestIntro, ParentScenesManager.Scene_TestList }, Scenes.scenesStack.ToArray());
        UIParentHeader.getInstance().BackBtnDown();
        // Back on an unfinished test asks before leaving.
        Assert.Equal("测评尚未完成，确定要退出?", ConfirmText);
        // Confirming leaves the test and returns to its intro, one level down.
        Goes(ConfirmOk, ParentScenesManager.Scene_TestIntro);
        // Back from a plain page goes straight to the page below it.
        Goes(() => UIParentHeader.getInstance().BackBtnDown(), ParentScenesManager.Scene_TestList);
        // Back from the intro pops it, leaving only the test list.
        Assert.Equal(new[] { ParentScenesManager.Scene_TestList }, Scenes.scenesStack.ToArray());

        // A game, started as a method's game row does: back and the right "关闭" button both ask first.
        Goes(() => AppRun.Screen<UIParentBottomTab>().button0Down(), ParentScenesManager.Scene_FirstPage);
        // Method 1 is made current and its game list fetched, so the game can be found by id.
        ParentMethodManager.getInstance().currentMethodID = "1";
        NetTest.GetGameList();
        AppRun.Settle();
        // The game is started as a method's game row does: the game id is set on the current
        // method before the game manager starts it.
        System.Action start = () => { ParentMethodManager.getInstance().CurrentMethod.CurrentGameID = "1"; ParentGameManager.getInstance().startGameByID("1"); };
        Goes(start, ParentScenesManager.Scene_GameFmlx);
        UIParentHeader.getInstance().BackBtnDown();
        Assert.Equal("训练尚未完成，确定要退出?", ConfirmText);
        // Confirming returns to the home page the game was started from.
        Goes(ConfirmOk, ParentScenesManager.Scene_FirstPage);

        Goes(start, ParentScenesManager.Scene_GameFmlx);
        // While a game runs, the right header button reads a bold close label.
        Assert.Equal("[b]关闭[/b]", UIParentHeader.getInstance().lblRightBtn.text);
        UIParentHeader.getInstance().rightBtnDown();
        Assert.Equal("训练尚未完成，确定要退出?", ConfirmText);
        Goes(ConfirmOk, ParentScenesManager.Scene_FirstPage);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EscapeOnTheHomePageAsksThenQuitsAndOnLoginGoesBack()
    {
        AppRun.StartApp(true);
        Goes(() => AppRun.Screen<UIParentBottomTab>().button3Down(), ParentScenesManager.Scene_Login);
        // Escape on the login page goes back to the home page without asking.
        Engine.PressKey(KeyCode.Escape);
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_FirstPage);
        AppRun.Settle();

        Engine.PressKey(KeyCode.Escape);
        // One frame is run so the page's update reads the Escape key before the popup is checked.
        Engine.RunFrame();
        Assert.True(Confirm.comfirmGo.activeSelf);
        Assert.Equal("您想退出?", ConfirmText);
        ConfirmOk();
        // OK on the exit confirm asks the engine to quit.
        Assert.True(Engine.QuitRequested);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WebViewShowsAUrlAndAnHtmlString()
    {
        AppRun.StartApp();
        // Replacing without the slashes keeps the one between host and path, giving
        // "…/files/page.html".
        string page = AppRun.Backend.Replace("SDKService/service/", "files/page.html");
        Goes(() => CommonUtil.gotoWebView(page), "parentWebView");
        UniWebView view = AppRun.Screen<UIWebView>().webView;
        // The page's content loads after the scene does, so the test waits for it.
        AppRun.Until(() => view.content != null);
        Assert.Equal(page, view.url);
        Assert.Contains("占位页面", view.content);
        Assert.True(view.isShowing);

        Goes(() => UIParentHeader.getInstance().BackBtnDown(), ParentScenesManager.Scene_FirstPage);
        // An HTML string is shown as content with no url, and the content must equal the string
        // unchanged.
        Goes(() => CommonUtil.gotoWebViewForHtmlStr("<p>今天的任务</p>"), "parentWebView");
        view = AppRun.Screen<UIWebView>().webView;
        Assert.Equal("<p>今天的任务</p>", view.content);
        Assert.True(view.isShowing);
        Assert.Empty(Engine.Exceptions);
    }
}

/// <summary>Job 37: the daily-training screens and the task cards, on the bundled tables 游戏_列表 and 任务卡列表.</summary>
public class NavigationTrainingJobTests
{
    static void Goes(System.Action tap, string scene)
    {
        tap();
        AppRun.Until(() => Application.loadedLevelName == scene);
        AppRun.Settle();
    }

    [Fact]
    public void DailyProgressOpensTodaysTrainingAndTheTrainingList()
    {
        AppRun.StartApp(true);
        AppRun.NewUser();
        AppRun.Load(ParentScenesManager.Scene_Main);
        UIParentMainNew main = AppRun.Screen<UIParentMainNew>();
        Assert.Equal("[b]亲子沟通训练[/b]", main.lblTraining.text);
        // A new user's training progress starts at 0%.
        Assert.Equal("[b]0%[/b]", main.trainingPercent.lblPercent.text);

        Goes(main.dayLessionDown, ParentScenesManager.Scene_TrainingInfo);
        UIParentTrainingInfo info = AppRun.Screen<UIParentTrainingInfo>();
        // Today's training is the first course, whose text sprite is the first one.
        Assert.Equal("课程文字-1", info.spriteTrainingText.spriteName);
        Assert.NotNull(info.infoPicBg.mainTexture);
        // The current training holds two games, and the info page lists them in the same order.
        Assert.Equal(new[] { "父母类型", "问题抛给谁" }, ParentTrainingManager.getInstance().CurrentTraining.gameList.dictionary.Values.Select(g => g.info.gameName));
        Assert.Equal(new[] { "父母类型", "问题抛给谁" }, info.panelGames.GetComponentsInChildren<UIParentGameItem>().Select(r => r.lbName.text));
        // Of the four info pictures only the first is active.
        Assert.Equal(new[] { true, false, false, false }, info.goInfo.GetComponentsInChildren<UITexture>(true).Select(t => t.gameObject.activeSelf));

        Goes(() => UIParentHeader.getInstance().BackBtnDown(), ParentScenesManager.Scene_Main);
        Goes(AppRun.Screen<UIParentMainNew>().trainingDown, ParentScenesManager.Scene_Training);
        UIParentTrainingItem[] rows = AppRun.Screen<UIParentTraining>().listContentGo.GetComponentsInChildren<UIParentTrainingItem>();
        // The training list shows four courses, one sprite each, in order.
        Assert.Equal(new[] { "课程-1", "课程-2", "课程-3", "课程-4" }, rows.Select(r => r.ItemBg.spriteName));
        // The fourth course shows the lock icon.
        Assert.Equal("课程锁定图标", rows[3].ItemBtnGo.spriteName);
        // Opening the third row shows the third course's text sprite.
        Goes(rows[2].gotoTrain, ParentScenesManager.Scene_TrainingInfo);
        Assert.Equal("课程文字-3", AppRun.Screen<UIParentTrainingInfo>().spriteTrainingText.spriteName);
        // The bundled table also defines training "4" with game "8".
        Assert.Equal("情景聊天", ParentTrainingManager.getInstance().trainingList.getValue("4").gameList.getValue("8").info.gameName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FinishingATaskCardMarksItDoneOnTheListAndInTheProgress()
    {
        AppRun.StartApp(true);
        AppRun.NewUser();
        AppRun.Load(ParentScenesManager.Scene_Main);
        // A new user's task progress starts at 0%.
        Assert.Equal("[b]0%[/b]", AppRun.Screen<UIParentMainNew>().taskPercent.lblPercent.text);
        Goes(AppRun.Screen<UIParentMainNew>().taskDown, ParentScenesManager.Scene_TaskList);
        UIParentTaskListItem[] cards = AppRun.Screen<UIParentTaskList>().taskItemContainer.GetComponentsInChildren<UIParentTaskListItem>();
        Assert.Equal(new[] { "[b]拥抱孩子[/b]", "[b]睡前故事[/b]", "[b]一起吃饭[/b]", "[b]夸奖孩子[/b]" }, cards.Select(c => c.lblTitle.text));
        // The first card starts with no finished mark.
        Assert.False(cards[0].goFinish.activeSelf);
        Assert.All(cards, c => Assert.NotNull(c.textureCard.mainTexture));   // a held card's picture, else its grey one

        Goes(() => cards[0].onClick(cards[0].gameObject), ParentScenesManager.Scene_TaskCard);
        UIParentTaskCard card = AppRun.Screen<UIParentTaskCard>();
        Assert.Equal("[b]拥抱孩子[/b]", card.lblTitle.text);
        Assert.Equal("每天抱一抱孩子", card.lblDes.text);
        Assert.NotNull(card.textureIcon.mainTexture);
        Assert.True(card.btnFinish.gameObject.activeSelf);
        // Pressing finish on the card returns to the task list.
        Goes(() => UIEventListener.Get(card.btnFinish.gameObject).onClick(card.btnFinish.gameObject), ParentScenesManager.Scene_TaskList);

        cards = AppRun.Screen<UIParentTaskList>().taskItemContainer.GetComponentsInChildren<UIParentTaskListItem>();
        Assert.True(cards[0].goFinish.activeSelf);
        // Card 1 is recorded as finished, with one completed day.
        Assert.Equal(new[] { 1 }, ParentTaskCardManager.getInstance().taskCardIDList_finish);
        Assert.Equal(1, ParentTaskCardManager.getInstance().taskCardList.getValue(1).completeDays);
        AppRun.Load(ParentScenesManager.Scene_Main);
        // With one card finished, the main page's task progress reads 33%.
        Assert.Equal("[b]33%[/b]", AppRun.Screen<UIParentMainNew>().taskPercent.lblPercent.text);

        // The user centre: a card opened from the list and confirmed done leaves the to-do rows.
        Goes(AppRun.Screen<UIParentMainNew>().taskDown, ParentScenesManager.Scene_TaskList);
        // The second card on the list, opened so the user centre can confirm it done.
        UIParentTaskListItem story = AppRun.Screen<UIParentTaskList>().taskItemContainer.GetComponentsInChildren<UIParentTaskListItem>()[1];
        Goes(() => story.onClick(story.gameObject), ParentScenesManager.Scene_TaskCard);
        AppRun.Load(ParentScenesManager.Scene_UserCenter);
        UIParentUserCenter center = AppRun.Screen<UIParentUserCenter>();
        // Confirming completes the card opened last; the to-do rows then hold only the one
        // expected label.
        center.OnConfirmComplete();
        AppRun.Settle();
        Assert.Equal(new[] { "一起吃饭" }, center.taskItemContainer.GetComponentsInChildren<UITaskItem>().Select(i => i.lblTaskName.text));
        Assert.Empty(Engine.Exceptions);
    }
}
