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

    /// <summary>Opens the method list and taps the method with that title.</summary>
    public static void OpenMethod(string title)
    {
        AppRun.Load(ParentScenesManager.Scene_Method);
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
        UIEventListener record = UIEventListener.Get(hard.btnRecord.gameObject);
        record.onPress(hard.btnRecord.gameObject, true);
        Engine.RunFrames(50);
        record.onPress(hard.btnRecord.gameObject, false);
        AppRun.Until(() => hard.goContentResult.activeSelf);
        Assert.Contains("gameCase/uploadRecordUrl -> 100000", AppRun.Log);
        ParentGameGsblItemHard item = (ParentGameGsblItemHard)ParentGameGsblManager.getInstance().currentItem;
        Assert.StartsWith(AppRun.Backend.Replace("/SDKService/service/", "/files/rec/"), item.userRecordUrl);

        File.WriteAllText("/tmp/gsbl0.log", AppRun.Log); AppRun.ClearLog();
        hard.PlayUserRecord();
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Contains("play success", AppRun.Log);
        hard.PlayRightRecord();
        AppRun.Until(() => !UIParentGsblHard.isPlaying);
        Assert.Contains("case3", AppRun.Log);

        hard.MoreCaseDown();
        AppRun.Settle();
        UIParentGsblList list = AppRun.Screen<UIParentGsblList>();
        File.WriteAllText("/tmp/gsbl.log", AppRun.Log);
        Assert.Empty(Engine.Exceptions);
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
