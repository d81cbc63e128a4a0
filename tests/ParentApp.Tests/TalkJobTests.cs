using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the talk jobs: a fresh logged-in user, a method opened from the method list.</summary>
static class TalkRun
{
    public static void NewUser()
    {
        AppRun.StartApp();
        string tel = AppRun.NewPhone();
        NetTest.userSmsSend(tel);
        AppRun.Settle();
        NetTest.userRegist(tel, "abc123", AppRun.SmsCode(tel));
        AppRun.Until(() => ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login);
        AppRun.Settle();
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

    public static string Tip() { return UIParentComfirm.instance.tipsGo.transform.Find("lblContent").GetComponent<UILabel>().text; }

    public static void Tap(UIToggle toggle) { toggle.value = true; AppRun.Settle(); }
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
        Assert.Contains("gameCase/uploadRecordUrl -> 100000", AppRun.Log);
        string recorded = ((ParentGameGsblItemHard)ParentGameGsblManager.getInstance().currentItem).userRecordUrl;
        Assert.StartsWith(AppRun.Backend.Replace("/SDKService/service/", "/files/rec/"), recorded);

        AppRun.ClearLog();
        hard.PlayUserRecord();   // through the SDK from the url the upload gave
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Contains("GET /files/rec/", AppRun.Log);
        Assert.Contains("play success", AppRun.Log);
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
        items.First(i => i.talkName == "不想写作业").gotoTalk();
        AppRun.Settle();

        UIParentTalk talk = AppRun.Screen<UIParentTalk>();
        AppRun.Until(() => talk.answerListGo.activeSelf);
        Assert.Empty(Engine.Exceptions);
        Assert.Contains("今天很累吧", talk.answerTalkLblList[0].text);
        talk.answerTalkBtnList[0].gameObject.GetComponent<UIEventListener>().onClick(talk.answerTalkBtnList[0].gameObject);
        AppRun.Until(() => talk.btnResult.activeSelf);
        talk.resultDown();
        AppRun.Settle();

        Assert.Equal(ParentScenesManager.Scene_TalkResult, Application.loadedLevelName);
        Assert.Contains("你接纳了孩子的感受", AppRun.Screen<UIParentTalkResult>().lblContent.text);
        Assert.Contains("choices=1:2&", AppRun.Log);
        Assert.Empty(Engine.Exceptions);
    }
}

public class TalkDialogueJobTests
{
    /// <summary>The text of every label shown.</summary>
    static string Shown() { return string.Join("|", Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy).Select(l => l.text)); }

    static void Tap(GameObject go) { UIEventListener.Get(go).onClick(go); AppRun.Settle(); }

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

    /// <summary>On the talk page, waits for the choices, taps the one with that text, then taps the node's first result button; gives what the talk showed.</summary>
    static string Choose(string text)
    {
        AppRun.Until(() => Object.FindObjectsOfType<UIParentTalk_WordItem>().Any(w => w.gameObject.activeInHierarchy && w.lb_Answer.text == text));
        Object.FindObjectsOfType<UIParentTalk_WordItem>().First(w => w.gameObject.activeInHierarchy && w.lb_Answer.text == text).BtnDown();
        AppRun.Until(() => Object.FindObjectsOfType<UIParentTalkShowResultItem>().Any(r => r.gameObject.activeInHierarchy));
        string shown = Shown();
        Tap(Object.FindObjectsOfType<UIParentTalkShowResultItem>().First(r => r.gameObject.activeInHierarchy).GetComponentsInChildren<UIButton>()[0].gameObject);
        return shown;
    }

    [Fact]
    public void TwoDialoguesPlayedThroughTheirChoicesShowTheirResultPages()
    {
        TalkRun.NewUser();
        UIParentFirstPageManage.isDoPlan = false;
        TalkRun.OpenMethod("多次对话");
        Assert.Equal(ParentScenesManager.Scene_TalkIntroPage, Application.loadedLevelName);
        Start("试着和他聊一聊");

        GameObject tip = UIParentComfirm.instance.talkTipsWithBtnGo;
        AppRun.Until(() => tip.activeSelf);   // the tip holds the talk until it is closed
        Assert.Contains("孩子放学回家", Shown());
        Assert.Contains("妈妈 我今天不开心", Shown());
        Assert.Contains("先听孩子说完", Shown());
        Assert.Empty(Object.FindObjectsOfType<UIParentTalk_WordItem>().Where(w => w.gameObject.activeInHierarchy));
        Tap(tip.transform.Find("lb_OK").gameObject);
        string talk = Choose("发生什么事了?");
        Assert.Contains("他愿意说吗", talk);
        Assert.Contains("同学不和我玩", talk);

        Assert.Equal(ParentScenesManager.Scene_TalkResultNew, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子需要被倾听"));   // the result of the node chosen
        Tap(Object.FindObjectsOfType<UIParentTalkResultButton>().First(b => b.buttonLabel.text == "下一段").gameObject);

        Start("你会怎么做");
        Choose("不许买");
        Assert.Equal(ParentScenesManager.Scene_TalkAllResult, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子想被理解"));
        Assert.True(UIParentFirstPageManage.isDoPlan);
        Tap(Object.FindObjectsOfType<UIParentAllTalkResultButton>().First(b => b.buttonLabel.text == "返回").gameObject);
        Assert.Equal(ParentScenesManager.Scene_Method, Application.loadedLevelName);   // back to where the method was opened, from its first dialogue again
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithoutADownloadTheResultPageReadsTheBundledTalkFile()
    {
        TalkRun.NewUser();
        TalkRun.OpenMethod("多次对话", true);
        Start("试着和他聊一聊");
        GameObject tip = UIParentComfirm.instance.talkTipsWithBtnGo;
        AppRun.Until(() => tip.activeSelf);
        Tap(tip.transform.Find("lb_OK").gameObject);
        Choose("别不开心了");
        Assert.Equal(ParentScenesManager.Scene_TalkResultNew, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("先关心再提要求"));   // 对话文件's result for node 3
        Tap(Object.FindObjectsOfType<UIParentTalkResultButton>().First(b => b.buttonLabel.text == "返回").gameObject);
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
        Start("试着和他聊一聊");
        GameObject tip = UIParentComfirm.instance.talkTipsWithBtnGo;
        AppRun.Until(() => tip.activeSelf);
        Tap(tip.transform.Find("lb_OK").gameObject);
        Choose("别不开心了");
        Assert.Equal(ParentScenesManager.Scene_TalkAllResult, Application.loadedLevelName);
        AppRun.Until(() => Shown().Contains("孩子需要被倾听"));
        Tap(Object.FindObjectsOfType<UIParentAllTalkResultButton>().First(b => b.buttonLabel.text == "返回").gameObject);
        Assert.Equal(ParentScenesManager.Scene_TalkListNew, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}
