using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the talk jobs: a fresh logged-in user on a new install, a method opened from the method list.</summary>
static class TalkRun
{
    public static void NewUser()
    {
        AppRun.StartApp(true);
        AppRun.NewUser();
    }

    /// <summary>Opens the method list, taps its Go button (Go1 when the result pages are to read the bundled talk file), then the method with that title.</summary>
    public static void OpenMethod(string title, bool bundled = false)
    {
        AppRun.Load(ParentScenesManager.Scene_Method);
        if (bundled) AppRun.Screen<UIParentMethod>().Go1(); else AppRun.Screen<UIParentMethod>().Go();
        Object.FindObjectsOfType<UIParentMethodItem>().First(i => i.lbName.text.Contains(title)).GotoMethodDetail();
        AppRun.Settle();
    }

    /// <summary>On the method detail page, taps start on the game with that id.</summary>
    public static void StartGame(string gameId)
    {
        Object.FindObjectsOfType<UIParentGameItem>().First(i => i.gameInfo != null && i.gameInfo.id == gameId).StartDown();
        AppRun.Settle();
    }

    public static string Tip() { return AppRun.Popup(UIParentComfirm.instance.tipsGo); }

    public static void Tap(UIToggle toggle) { toggle.value = true; AppRun.Settle(); }

    /// <summary>The app's cached copy of that talk file of the backend, which the talk pages read instead of downloading it.</summary>
    public static string Cached(string file) { return Application.persistentDataPath + "/TalkContentNewTxt/" + AppRun.Backend.Replace("/SDKService/service/", "/files/" + file).GetHashCode(); }
}

public class TalkGsblJobTests
{
    [Fact]
    public void EasyCasesByChoiceThenAHardCaseBySpokenAnswer()
    {
        TalkRun.NewUser();
        TalkRun.OpenMethod("情绪陪伴");
        TalkRun.StartGame("7");
        Assert.Equal(ParentScenesManager.Scene_GameGsblEasy, Application.loadedLevelName);

        UIParentGsblEasy easy = AppRun.Screen<UIParentGsblEasy>();
        Assert.Equal("孩子玩完玩具不收拾", easy.lblTitle.text);
        easy.nextDown();
        Assert.Equal("请先选择当前的选项", TalkRun.Tip());
        TalkRun.Tap(easy.tglChoise1);   // case 1: the right answer is the second
        Assert.True(easy.goResult.activeSelf);
        Assert.Equal("选错对话框", easy.sptIsRight.spriteName);
        Assert.Contains("命令容易让孩子抵触", easy.lblResult.text);
        easy.nextDown();
        Assert.Equal("早上出门孩子很慢", easy.lblTitle.text);
        TalkRun.Tap(easy.tglChoise1);   // case 2: the first is right
        Assert.Equal("选对对话框", easy.sptIsRight.spriteName);
        Assert.Contains("提前提醒帮助孩子", easy.lblResult.text);

        easy.goOnDown();
        AppRun.Settle();
        UIParentGsblHard hard = AppRun.Screen<UIParentGsblHard>();
        Assert.Equal("孩子打碎了杯子却说不是他", hard.lblTitle.text);
        Assert.True(hard.goContentNew.activeSelf);
        Speak(hard.btnRecord);
        AppRun.Until(() => hard.goContentResult.activeSelf);
        AppRun.Settle();
        Assert.Contains("gameCase/uploadRecordUrl -> 100000", AppRun.Log);
        string recorded = ((ParentGameGsblItemHard)ParentGameGsblManager.getInstance().currentItem).userRecordUrl;
        Assert.StartsWith(AppRun.Backend.Replace("/SDKService/service/", "/files/rec/"), recorded);
        Assert.Equal(GameState.Over, ParentMethodManager.getInstance().CurrentMethod.learnAndUse.getValue("7").status);
        Assert.True(ParentApp.getInstance().isYunwaInit);   // the SDK was logged in when the user info came

        AppRun.ClearLog();
        hard.PlayUserRecord();   // through the SDK from the url the upload gave
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Contains("GET /files/rec/", AppRun.Log);
        Assert.Contains("play success", AppRun.Log);
        // A model recording that fails to download is not kept: the next tap loads it again.
        System.Reflection.FieldInfo path = typeof(UIParentGsblHard).GetField("audioPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        string sample = (string)path.GetValue(hard);
        path.SetValue(hard, AppRun.Backend.Replace("/SDKService/service/", "/files/rec/99"));
        hard.PlayRightRecord();
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Null(hard.audioClip);
        path.SetValue(hard, sample);
        hard.PlayRightRecord();   // the model recording through WWW
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Matches("Play sound .*/files/case3[mf].mp3", AppRun.Log);

        // The list from the backend again: the hard case answered is done, the next one open; a new answer replaces the first.
        hard.MoreCaseDown();
        AppRun.Settle();
        TalkRun.Tap(AppRun.Screen<UIParentGsblList>().transform.Find("HardMode").GetComponent<UIToggle>());
        UIParentGsblListItem[] rows = Object.FindObjectsOfType<UIParentGsblListItem>().Where(r => r.gameObject.activeInHierarchy).OrderBy(r => r.lblIndex.text).ToArray();
        Assert.Equal(new[] { "孩子说谎", "孩子打人" }, rows.Select(r => r.lblName.text));
        Assert.Equal("场景列表-进阶模式-深蓝色", rows[0].GetComponent<UISprite>().spriteName);
        Assert.Equal("场景列表-进阶模式-紫色", rows[1].GetComponent<UISprite>().spriteName);
        rows[0].gotoPlay();
        AppRun.Settle();
        hard = AppRun.Screen<UIParentGsblHard>();
        Assert.True(hard.goContentResult.activeSelf);
        hard.ModefyDown();
        Speak(hard.btnModifyRecord);
        hard.ModifiySubmitDown();
        AppRun.Until(() => hard.goContentResult.activeSelf);
        Assert.NotEqual(recorded, ((ParentGameGsblItemHard)ParentGameGsblManager.getInstance().currentItem).userRecordUrl);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Presses the record button, speaks for 50 frames and releases it.</summary>
    static void Speak(UIButton button)
    {
        UIEventListener.Get(button.gameObject).onPress(button.gameObject, true);
        Engine.RunFrames(50);
        UIEventListener.Get(button.gameObject).onPress(button.gameObject, false);
        AppRun.Settle();
    }
}

public class TalkSceneJobTests
{
    [Fact]
    public void Game8SceneTalkAnsweredDownTheTreeShowsItsResult()
    {
        TalkRun.NewUser();
        TalkRun.OpenMethod("情绪陪伴");
        TalkRun.StartGame("8");
        Assert.Equal(ParentScenesManager.Scene_TalkList, Application.loadedLevelName);
        UIParentTalkListItem[] items = Object.FindObjectsOfType<UIParentTalkListItem>();
        Assert.Equal(2, items.Length);
        string lost = AppRun.Backend.Replace("/SDKService/service/", "/files/s1.jpg");
        ParentTalkManager.getInstance().talkTitleList.getValue(1).talkBg = lost;   // not there: its error page is not kept as the picture
        items.First(i => i.talkName == "不想写作业").gotoTalk();
        AppRun.Settle();

        UIParentTalk talk = AppRun.Screen<UIParentTalk>();
        AppRun.Until(() => talk.answerListGo.activeSelf);
        Assert.Empty(Engine.Exceptions);
        Assert.False(File.Exists(Application.persistentDataPath + "/TalkImage/" + lost.GetHashCode()));
        Assert.Contains("今天很累吧", talk.answerTalkLblList[0].text);
        talk.answerTalkBtnList[0].gameObject.GetComponent<UIEventListener>().onClick(talk.answerTalkBtnList[0].gameObject);
        AppRun.Until(() => talk.btnResult.activeSelf);
        talk.resultDown();
        AppRun.Settle();

        Assert.Equal(ParentScenesManager.Scene_TalkResult, Application.loadedLevelName);
        Assert.Contains("你接纳了孩子的感受", AppRun.Screen<UIParentTalkResult>().lblContent.text);
        Assert.Contains("choices=1:2&", AppRun.Log);
        Assert.Equal(GameState.Over, ParentMethodManager.getInstance().CurrentMethod.learnAndUse.getValue("8").status);   // the game list asked again
        AppRun.Screen<UIParentTalkResult>().readClick();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TalkList, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}

public class TalkDialogueJobTests
{
    /// <summary>The text of every label shown.</summary>
    static string Shown() { return string.Join("|", Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy).Select(l => l.text)); }

    static void Tap(GameObject go) { UIEventListener.Get(go).onClick(go); AppRun.Settle(); }

    /// <summary>On the result page, taps the button with that label.</summary>
    static void TapResult(string label) { Tap(Object.FindObjectsOfType<UIParentTalkResultButton>().First(b => b.buttonLabel.text == label).gameObject); }

    /// <summary>On the intro page, waits for the start button and taps it.</summary>
    static void Start(string intro)
    {
        UIParentTalkIntro page = AppRun.Screen<UIParentTalkIntro>();
        AppRun.Until(() => page.startTalkButton.gameObject.activeSelf);
        Assert.Contains(intro, page.introLabel.text);
        page.StartTalkButton();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TalkNew, Application.loadedLevelName);
    }

    /// <summary>On the talk page, waits for the choices, taps the one with that text, then taps the node's result button of that index; gives what the talk showed.</summary>
    static string Choose(string text, int button = 0)
    {
        AppRun.Until(() => Object.FindObjectsOfType<UIParentTalk_WordItem>().Any(w => w.gameObject.activeInHierarchy && w.lb_Answer.text == text));
        Object.FindObjectsOfType<UIParentTalk_WordItem>().First(w => w.gameObject.activeInHierarchy && w.lb_Answer.text == text).BtnDown();
        AppRun.Until(() => Object.FindObjectsOfType<UIParentTalkShowResultItem>().Any(r => r.gameObject.activeInHierarchy));
        string shown = Shown();
        Tap(Object.FindObjectsOfType<UIParentTalkShowResultItem>().First(r => r.gameObject.activeInHierarchy).GetComponentsInChildren<UIButton>()[button].gameObject);
        return shown;
    }

    [Fact]
    public void TwoDialoguesPlayedThroughTheirChoicesShowTheirResultPages()
    {
        TalkRun.NewUser();
        NetTest.SaveUserScheme("6", "1", "1", "1");   // a plan of one day: the method of two dialogues
        AppRun.Settle();
        AppRun.Load(ParentScenesManager.Scene_FirstPage);
        UIParentsTaskItemList today = Object.FindObjectsOfType<UIParentsTaskItemList>().Single(t => t.gameObject.activeInHierarchy);
        Tap(today.methodButton.gameObject);
        Assert.Equal(ParentScenesManager.Scene_TalkIntroPage, Application.loadedLevelName);
        Start("试着和他聊一聊");
        ThirdColumn("talk1.txt");

        GameObject tip = UIParentComfirm.instance.talkTipsWithBtnGo;
        AppRun.Until(() => tip.activeSelf);   // the tip holds the talk until it is closed
        Assert.Contains("孩子放学回家", Shown());
        Assert.Contains("妈妈 我今天不开心", Shown());
        Assert.Contains("先听孩子说完", Shown());
        Assert.Empty(Object.FindObjectsOfType<UIParentTalk_WordItem>().Where(w => w.gameObject.activeInHierarchy));
        Tap(tip.transform.Find("lb_OK").gameObject);
        AppRun.Until(() => Object.FindObjectsOfType<UIParentTalk_WordItem>().Any(w => w.gameObject.activeInHierarchy));   // at the tip's close time
        Assert.True(UIParentComfirm.instance.gameObject.activeSelf, "the tip's timer hid the popup host");
        string talk = Choose("发生什么事了?");
        Assert.Contains("他愿意说吗", talk);
        Assert.Contains("同学不和我玩", talk);

        Assert.Equal(ParentScenesManager.Scene_TalkResultNew, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子需要被倾听"));   // the result of the node chosen
        Stacked(200);
        TapResult("下一段");

        Start("你会怎么做");
        ThirdColumn("talk2.txt");
        Choose("不许买");
        Assert.Equal(ParentScenesManager.Scene_TalkAllResult, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子想被理解"));
        Stacked(160);
        File.Delete(TalkRun.Cached("talk1.txt"));
        File.Delete(TalkRun.Cached("talk2.txt"));
        // The method is done: the plan's day, and so the plan. The reply comes to the talk page's HttpHelper, gone with its scene.
        for (int i = 0; i < 100 && !AppRun.Log.Contains("scheme/updateUserScheme -> 100000"); i++) System.Threading.Thread.Sleep(20);
        Assert.Contains("scheme/updateUserScheme -> 100000", AppRun.Log);
        Tap(Object.FindObjectsOfType<UIParentAllTalkResultButton>().First(b => b.buttonLabel.text == "返回").gameObject);
        Assert.Equal(ParentScenesManager.Scene_FirstPage, Application.loadedLevelName);
        Assert.Empty(Object.FindObjectsOfType<UIParentsTaskItemList>().Where(t => t.gameObject.activeInHierarchy));
        TalkRun.OpenMethod("情绪陪伴");   // the next method page asks for the finished plan's score first
        Assert.Equal(ParentScenesManager.Scene_PlanScore, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Gives the results of the cached talk file a third column, which reads 多陪伴.</summary>
    static void ThirdColumn(string file)
    {
        string[] s = File.ReadAllText(TalkRun.Cached(file)).Split("\r\n######\r\n");
        s[2] = s[2].Replace("\r\n", ",多陪伴\r\n") + ",多陪伴";
        File.WriteAllText(TalkRun.Cached(file), string.Join("\r\n######\r\n", s));
    }

    /// <summary>The result page's three sections stand one under the other, each that gap below the text of the one above.</summary>
    static void Stacked(int gap)
    {
        Transform[] boxes = Object.FindObjectsOfType<UILabel>().Where(l => l.name == "TitleLabel" && l.gameObject.activeInHierarchy).Select(l => l.transform.parent).OrderByDescending(b => b.localPosition.y).ToArray();
        Assert.Equal(3, boxes.Length);
        for (int i = 1; i < boxes.Length; i++)
            Assert.Equal(boxes[i - 1].localPosition.y - boxes[i - 1].Find("detailLabel").GetComponent<UILabel>().height - gap, boxes[i].localPosition.y);
    }

    /// <summary>The first talk of the plan's method: a thought alone, then a line; its one choice leads to the buttons 看看结果 and 重来, or to two pictures.</summary>
    const string Thinking = "孩子不开心\r\n试着和他聊一聊\r\n开始对话\r\n1\r\n1\r\n1\r\n1\r\n下一段:1|返回:2\r\n######\r\n"
        + "sceneId,nodeId,talkContent,questionContent,choiceContent,handle,handleParam,unused,role\r\n"
        + "1,1,1:c:1_:他怎么不说话 是不是在学校受了委屈|1:c:1_妈妈,你会怎么说?,发生什么事了?::2|看看他画的::3,1,,,m\r\n"
        + "1,2,1:m:1_发生什么事了?,,,看看结果:0|重来:3,,,m\r\n1,3,1:m:1_画的是什么?,,:p1.png:2|:p2.png:2,1,,,m\r\n######\r\n"
        + "sceneId,resultId,unused,分析,建议,做法\r\n1,2,,孩子需要被倾听,先问原因再给建议,多陪伴\r\n######\r\nresId,resType,url";

    /// <summary>On the home page, taps the method of today's plan task.</summary>
    static void OpenToday() { Tap(Object.FindObjectsOfType<UIParentsTaskItemList>().Single(t => t.gameObject.activeInHierarchy).methodButton.gameObject); }

    [Fact]
    public void AThoughtIsReadThreeSectionsStackAndTheNodeButtonsRedoOrGoOnToTheNextTalk()
    {
        TalkRun.NewUser();
        NetTest.SaveUserScheme("6", "1", "1", "1");
        AppRun.Settle();
        Directory.CreateDirectory(Path.GetDirectoryName(TalkRun.Cached("talk1.txt")));
        File.WriteAllText(TalkRun.Cached("talk1.txt"), Thinking);
        try
        {
            AppRun.Load(ParentScenesManager.Scene_FirstPage);
            OpenToday();
            UIParentTalkIntro intro = AppRun.Screen<UIParentTalkIntro>();
            AppRun.Until(() => intro.startTalkButton.gameObject.activeSelf);
            intro.StartTalkButton();
            float started = Time.time;
            AppRun.Until(() => Object.FindObjectsOfType<UIParentPeiJueItem>().Any(p => p.gameObject.activeInHierarchy));
            Assert.True(Time.time - started > 2, "the thought alone stays as long as it takes to read");
            Choose("发生什么事了?");
            Assert.Equal(ParentScenesManager.Scene_TalkResultNew, Application.loadedLevelName);   // a result of type 1
            AppRun.Until(() => Shown().Contains("多陪伴"));
            Stacked(200);
            TapResult("返回");

            File.WriteAllText(TalkRun.Cached("talk1.txt"), Thinking.Replace("\r\n1\r\n下一段", "\r\n0\r\n下一段"));   // no result page
            OpenToday();
            Start("试着和他聊一聊");
            Choose("发生什么事了?", 1);   // 重来
            Assert.Equal(ParentScenesManager.Scene_TalkIntroPage, Application.loadedLevelName);
            Start("试着和他聊一聊");
            AppRun.Until(() => Object.FindObjectsOfType<UIParentTalk_WordItem>().Any(w => w.gameObject.activeInHierarchy));
            Object.FindObjectsOfType<UIParentTalk_WordItem>().First(w => w.gameObject.activeInHierarchy && w.lb_Answer.text == "看看他画的").BtnDown();
            AppRun.Until(() => Object.FindObjectsOfType<UIParentTalk_ImageItem>().Count(i => i.gameObject.activeInHierarchy) == 2);
            AppRun.Settle();
            Assert.DoesNotContain(Object.FindObjectsOfType<UIParentTalk_WordItem>(), w => w.gameObject.activeInHierarchy);   // the first node's choices are gone
            Assert.Empty(Engine.Exceptions);   // the pictures that can't be had are not kept as pictures
            Assert.False(File.Exists(Application.persistentDataPath + "/ImageCache/" + "p1.png".GetHashCode()));

            AppRun.Load(ParentScenesManager.Scene_FirstPage);
            OpenToday();
            Start("试着和他聊一聊");
            Choose("发生什么事了?");   // 看看结果: on to the second talk, the method not done yet
            Start("你会怎么做");
            Assert.False(ParentCourseManage.GetInstance().currentPlanIsFinish);
            Assert.Empty(Engine.Exceptions);
        }
        finally { File.Delete(TalkRun.Cached("talk1.txt")); }
    }

    /// <summary>Starts the talk "试着和他聊一聊", closes its tip and takes that choice.</summary>
    static void StartAndChoose(string choice)
    {
        Start("试着和他聊一聊");
        GameObject tip = UIParentComfirm.instance.talkTipsWithBtnGo;
        AppRun.Until(() => tip.activeSelf);
        Tap(tip.transform.Find("lb_OK").gameObject);
        Choose(choice);
    }

    [Fact]
    public void WithoutADownloadTheResultPageReadsTheBundledTalkFile()
    {
        TalkRun.NewUser();
        TalkRun.OpenMethod("多次对话", true);
        StartAndChoose("别不开心了");
        Assert.Equal(ParentScenesManager.Scene_TalkResultNew, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("先关心再提要求"));   // 对话文件's result for node 3
        TapResult("返回");
        AppRun.Screen<UIParentMethod>().Go();   // back on the method page: the result pages read downloads again

        // Played from the downloads, then again with the other choice: the result holds this play's choice only.
        TalkRun.OpenMethod("多次对话");
        StartAndChoose("别不开心了");
        AppRun.Until(() => Shown().Contains("急于安慰"));
        TapResult("返回");
        TalkRun.OpenMethod("多次对话");
        StartAndChoose("发生什么事了?");
        AppRun.Until(() => Shown().Contains("孩子需要被倾听"));
        Assert.DoesNotContain("急于安慰", Shown());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Game9DialogueFromTheTalkListEndsOnTheAllResultPage()
    {
        TalkRun.NewUser();
        TalkRun.OpenMethod("情绪陪伴");
        TalkRun.StartGame("9");
        Assert.Equal(ParentScenesManager.Scene_TalkListNew, Application.loadedLevelName);
        Talk.UIParentTalkListItemNew item = Object.FindObjectsOfType<Talk.UIParentTalkListItemNew>().Single(i => i.gameObject.activeInHierarchy);
        Assert.Contains("孩子不开心", item.lblName.text);
        item.GotoTalk();
        AppRun.Settle();
        StartAndChoose("别不开心了");
        Assert.Equal(ParentScenesManager.Scene_TalkAllResult, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子需要被倾听"));
        Tap(Object.FindObjectsOfType<UIParentAllTalkResultButton>().First(b => b.buttonLabel.text == "返回").gameObject);
        Assert.Equal(ParentScenesManager.Scene_TalkListNew, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}

/// <summary>The rules of the '######' talk file that the dialogue job rests on (CvsFileUtil and the Talk parsers).</summary>
public class TalkFileRulesTests
{
    const string Intro = "标题\r\n第一行|^第二行\r\n开始\r\n1\r\n2\r\n1\r\n0\r\n下一段:1|返回:2";
    const string Nodes = "sceneId,nodeId,talkContent,questionContent,choiceContent,handle,handleParam,unused,role\r\n"
        + "7,1,2:旁白,问题,好::2|不好::3,1,,,m\r\n7,2,1:c:1_嗯,,,看看结果:0|换个角度:2,3,,m\r\n7,3,1:c:1_哼,,,看看结果:0,,,m";
    const string Results = "sceneId,resultId,unused,分析,建议\r\n7,2,,甲,乙\r\n7,3,,丙,丁";
    const string Res = "resId,resType,url\r\n1,1,http://h/a.png,extra";

    /// <summary>Reads the text as the cached copy of a download; true when it was taken (event 301).</summary>
    static bool Load(string text)
    {
        string dir = Path.Combine(Application.persistentDataPath, "TalkRules") + "/", url = "http://h/rules.txt";
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + url.GetHashCode(), text);
        bool sent = false;
        ParentEventManager.EventCallback done = (n, a) => sent = true;
        ParentEventManager.Instance.AddEvent("301", done);
        for (System.Collections.IEnumerator e = CvsFileUtil.LoadFromLocal(url, dir); e.MoveNext();) { }
        ParentEventManager.Instance.RemoveEvent("301", done);
        return sent;
    }

    [Fact]
    public void FourSectionsWithTheirHeadersFillIntroTreeResultsAndResources()
    {
        string sep = "\r\n######\r\n";
        Assert.True(Load(Intro + sep + Nodes + sep + Results + sep + Res + "\r\n"));
        Talk.ParentTalkManage talk = Talk.ParentTalkManage.GetInstance();
        talk.InitIntroData();
        Talk.ParentTalkInfor intro = Talk.ParentTalkInfor.GetInstance();
        Assert.Equal(new[] { "标题", "第一行|^第二行", "开始", "1", "2", "1", "0" }, new[] { intro.title, intro.detail, intro.btString, intro.talkType, intro.resultType, intro.isShowIntroPage, intro.isShowResultPage });
        Assert.Equal("返回", intro.buttonList.getValue("2"));
        Assert.Equal(new[] { "1", "2", "3" }, talk.talkTree.nodelist.keyList);   // the header row is no node; the first row is the root
        Assert.Equal("1", talk.talkTree.rootNode.nodeId);
        Assert.Equal(new[] { "2", "3" }, talk.talkTree.currentNodeChildList.Select(n => n.nodeId));
        Talk.ParentTalkResultManage results = Talk.ParentTalkResultManage.GetInstance();
        results.InitResult();
        Assert.Equal("丁", results.allList.getValue("3").solutionList.getValue("建议"));
        Assert.Equal("http://h/a.png", talk.allResourceList.getValue("1").resourseUrl);   // cut at its first comma

        talk.introData = "#\r\n#\r\n开始\r\n1\r\n1\r\n1\r\n1\r\n#";   // '#' keeps the title and detail
        talk.InitIntroData();
        Assert.Equal("标题", intro.title);
        Assert.Equal("第一行|^第二行", intro.detail);

        // Not taken: three sections, a section that is empty, LF line ends.
        Assert.False(Load(Intro + sep + Nodes + sep + Results));
        Assert.False(Load(Intro + sep + Nodes + sep + Results + sep + "\r\n"));
        Assert.False(Load((Intro + sep + Nodes + sep + Results + sep + Res).Replace("\r\n", "\n")));
        Assert.Equal(3, talk.talkTree.nodelist.Length());
    }

    [Fact]
    public void NodeRowsParseSpeakNarrationTipAndChoiceItems()
    {
        Talk.ParentTalkTreeNode node = new Talk.ParentTalkTreeNode();
        node.initNodeWithStr("5,1,1:c:2_你好_1_9:想一想_3_4_1|2:旁白:p:s|3|4:提示:2.5|1:m:1_好,问题,去::2|:pic:3,1,,,m");
        Assert.Equal(new[] { "5", "1", "问题", "m" }, new[] { node.sceneId, node.nodeId, node.questionContent, node.role });
        Assert.Equal(4, node.contentList.Count);   // type 3 adds nothing
        Talk.ParentTalkItemSpeak speak = (Talk.ParentTalkItemSpeak)node.contentList[0];
        Assert.Equal(new[] { "c", "2", "你好", "1", "9" }, new[] { speak.role, speak.talkContent.expression, speak.talkContent.content, speak.talkContent.picUrl, speak.talkContent.soundUrl });
        Assert.Equal(new[] { "想一想", "3", "4", "1" }, new[] { speak.thinkContent.asideContent, speak.thinkContent.asidePicId, speak.thinkContent.asideSoundId, speak.thinkContent.asideShowType });
        Talk.ParentTalkItemAside aside = (Talk.ParentTalkItemAside)node.contentList[1];
        Assert.Equal(new[] { "2", "旁白", "p", "s" }, new[] { aside.type, aside.content, aside.picUrl, aside.soundUrl });
        Talk.ParentTalkItemTips tip = (Talk.ParentTalkItemTips)node.contentList[2];
        Assert.Equal(new[] { "4", "提示", "2.5" }, new[] { tip.type, tip.content, tip.showTime });
        Talk.ParentTalkItemSpeak bare = (Talk.ParentTalkItemSpeak)node.contentList[3];
        Assert.Equal(new[] { "1", "好", null, null }, new[] { bare.talkContent.expression, bare.talkContent.content, bare.talkContent.picUrl, bare.talkContent.soundUrl });   // the '_' parts fill from the left
        Assert.Null(bare.thinkContent);
        Assert.Equal(new[] { "去::2", ":pic:3" }, node.childNodeList.Select(c => c.content + ":" + c.picUrl + ":" + c.nodeId));
        Assert.Equal(new[] { "1" }, node.handleTypes);
        Assert.Null(node.buttonNames);

        node.initNodeWithStr("5,2,2:完,,,看看结果:0|换个角度:2,3,,m");
        Assert.Empty(node.childNodeList);
        Assert.Equal(new[] { "看看结果", "换个角度" }, node.buttonNames);
        Assert.Equal(new[] { "0", "2" }, node.handleTypes);
        Assert.Equal("3", node.handleParam);
    }
}
