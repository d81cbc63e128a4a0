// The start: does what the Unity player does for this app and no more. It holds the table from
// each scene name to the components that scene holds (the scene files themselves are not here),
// writes the backend address into each scene's HttpHelper before it wakes, loads the first scene
// and runs frames until Application.Quit.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class ParentPlayer
{
    /// <summary>src/ names no scene for UIParnetStartControl, so the player gives it this name.</summary>
    public const string FirstScene = "parentStart";
    public const string DefaultBackend = "http://127.0.0.1:8083/SDKService/service/";

    static readonly Type[] perScene = { typeof(HttpHelper), typeof(UIParentLoading), typeof(UIParentComfirm), typeof(UmengAnalysis), typeof(UIParentHeader) };

    static void Scene(string name, params Type[] screen)
    {
        List<Type> types = new List<Type>(perScene);
        types.AddRange(screen);
        Engine.Scenes[name] = types.ToArray();
    }

    /// <summary>What the scene files hold under a screen's component that the code reaches only through GetComponentsInChildren.</summary>
    static readonly Dictionary<Type, Action<Component>> sceneParts = new Dictionary<Type, Action<Component>>
    {
        // The fmlx result's five degree stars.
        { typeof(UIParentFmlxResult), c => { for (int i = 0; i < 5; i++) Part(((UIParentFmlxResult)c).degreeGo, "star" + i, typeof(UISprite)); } },
        // The emotion screens: type toggles named Type1.. (typeDown reads the digit) and, in the word panel, one button per
        // emotion word (itemID its 1-based place in the word list, group its type row): xnal's 8 words of the backend's list, rnl's own 11.
        { typeof(UIParentXnal), c => { UIParentXnal x = (UIParentXnal)c; Emotions(x.emotionTypeRoot, x.emotionWordsRoot, x.goChoseWord, new[] { 1, 1, 2, 2, 3, 3, 3, 3 }); } },
        { typeof(UIParentRnl), c => { UIParentRnl r = (UIParentRnl)c; Emotions(r.emotionTypeRoot, r.emotionWordsRoot, r.goChoseWord, new int[ParentGameRnlManager.EMOTION_WORDS.Length]); } },
        // The txy answer buttons (their names end in the child index), each with its collider and its label.
        { typeof(UIParentTxy), c => { UIParentTxy t = (UIParentTxy)c; for (int i = 0; i < t.answerTalkBtnList.Length; i++) { t.answerTalkBtnList[i].gameObject.AddComponent<BoxCollider>(); t.answerTalkLblList[i].transform.SetParent(t.answerTalkBtnList[i].transform); } } },
        // The wxx choices: two toggles in each of the groups 1 (behaviour), 2 (feeling), 3 (effect), named "..._<index>".
        { typeof(UIParentWxx), c => { for (int i = 0; i < 6; i++) Part(c.gameObject, new[] { "Behavior", "Feel", "Affect" }[i / 2] + "_" + (i % 2 + 1), typeof(UIToggle)).GetComponent<UIToggle>().group = i / 2 + 1; } },
        // The four tab toggles in tab order, each with its icon sprite.
        { typeof(UIParentBottomTab), c => { for (int i = 0; i < 4; i++) Part(c.gameObject, "tab" + i, typeof(UIToggle)).GetComponent<UIToggle>().transform.Find("icon").gameObject.AddComponent<UISprite>(); } },
        // The home page's three "more" buttons (quality, goods, faster grid), named as MoreCoureButton reads them.
        { typeof(UIParentFirstPageManage), c => { UIParentFirstPageManage p = (UIParentFirstPageManage)c; p.moreButton.name = "MoreLabel"; p.moreButton1.name = "MoreLabel1"; p.moreButton2.name = "MoreLabel2"; } },
        // A task row's method button: its second child is the method title label.
        { typeof(UIParentsTaskItemList), c => { GameObject b = ((UIParentsTaskItemList)c).methodButton.gameObject; Part(b, "bg", typeof(UISprite)); Part(b, "label", typeof(UILabel)); } },
        // The course page's bottom button: its first child is its label.
        { typeof(UIParentCourseDetailPage), c => Part(((UIParentCourseDetailPage)c).buttonButton, "label", typeof(UILabel)) },
        // The info picture of each of the four trainings, in training order.
        { typeof(UIParentTrainingInfo), c => { for (int i = 0; i < 4; i++) Part(((UIParentTrainingInfo)c).goInfo, "info" + (i + 1), typeof(UITexture)); } },
        // Each header style holds its own back button, so a hidden style hides its back button.
        { typeof(UIParentHeader), c => { UIParentHeader h = (UIParentHeader)c; h.btnBack1.transform.SetParent(h.goMode1.transform); h.btnBack2.transform.SetParent(h.goMode2.transform); } },
        // The sex toggles of the profile pages, named as the pages read them, in one group, each calling the page's handler.
        { typeof(UIParentBabyInfro), c => SexToggles(c, "Choose", ((UIParentBabyInfro)c).selectBoyButton, "BoySprite", ((UIParentBabyInfro)c).selectgirlButton, "GirlSprite") },
        { typeof(UIParentInforManage), c => SexToggles(c, "ToggleChangeValue", ((UIParentInforManage)c).motherButton, "MothgerSprite", ((UIParentInforManage)c).fatherButton, "FatherSprite") },
        // The countdown sprite of the SMS code pages holds its seconds label.
        { typeof(UIParentRegister), c => Part(((UIParentRegister)c).secondShowLabel.gameObject, "lblSecond", typeof(UILabel)) },
        { typeof(UIParentFindPassword), c => Part(((UIParentFindPassword)c).secondShowLabel.gameObject, "lblSecond", typeof(UILabel)) },
        { typeof(UIThroughPhonePsw), c => Part(((UIThroughPhonePsw)c).secondShowLabel.gameObject, "lblSecond", typeof(UILabel)) },
        // A problem item's sprite and button are its own, as the prefab links them.
        { typeof(UIProblemItem), c => { ((UIProblemItem)c).uiSprite = c.GetComponent<UISprite>(); ((UIProblemItem)c).uiButton = c.GetComponent<UIButton>(); } },
        // The plan page's step list is the panel named as a step reads its scroll position from it.
        { typeof(UIParentPlan), c => ((UIParentPlan)c).linkList.name = "Panel_ScuscriptionList" },
        // A plan card's progress bar with its percent label.
        { typeof(UIParentMySubscription), c => Part(((UIParentMySubscription)c).progress, "lb_Percent", typeof(UILabel)) },
        // The score page's five star buttons, named after their rank.
        { typeof(UIParentStarControl), c => { for (int i = 1; i <= 5; i++) Part(c.gameObject, "star" + i, typeof(UISprite)).AddComponent<UIButton>(); } },
        // The gsbl list's two mode toggles, and the easy screen's two choice toggles (its tglChoise fields); each pair a group calling OnToggleValueChange.
        { typeof(UIParentGsblList), c => { foreach (string n in new[] { "EasyMode", "HardMode" }) Toggle(Part(c.gameObject, n, typeof(UIToggle)), c, 7); } },
        { typeof(UIParentGsblEasy), c => { UIParentGsblEasy e = (UIParentGsblEasy)c; e.tglChoise1.name = "ChoiseItem1"; e.tglChoise2.name = "ChoiseItem2"; Toggle(e.tglChoise1.gameObject, c, 8); Toggle(e.tglChoise2.gameObject, c, 8); } },
        // The hard screen's two speaker arrows in its result panel: the model recording's, then the user's.
        { typeof(UIParentGsblHard), c => { foreach (string n in new[] { "rightSound", "userSound" }) Part(((UIParentGsblHard)c).goContentResult, n, typeof(UISpriteAnimation)).AddComponent<UISprite>(); } },
        // The old talk screen: each answer label sits on its button (with its collider), the confirm window holds its button.
        { typeof(UIParentTalk), c => { UIParentTalk t = (UIParentTalk)c; for (int i = 0; i < t.answerTalkLblList.Length; i++) { t.answerTalkBtnList[i].gameObject.AddComponent<BoxCollider>(); t.answerTalkLblList[i].transform.SetParent(t.answerTalkBtnList[i].transform); } Part(t.confirmObj, "btnOk", typeof(UIButton)); } },
        // A star rating's sprite names (full, half, empty), which its scene sets as it sets the fields above.
        { typeof(UIValueStar), c => ((UIValueStar)c).starSpriteNames = new[] { "星星-满", "星星-半", "星星-空" } },
        // The scripted dialogue: the intro's start button with its label; the (hidden) text choice template hides the talk page's choice panel;
        // a node's result item holds four buttons named Btn1..Btn4, each with its label.
        { typeof(UIParentTalkIntro), c => Part(((UIParentTalkIntro)c).startTalkButton.gameObject, "Label", typeof(UILabel)) },
        { typeof(UIParentTalkNew), c => { UIParentTalkNew t = (UIParentTalkNew)c; t.onlyWordItem.AddComponent<UIParentTalk_WordItem>().haveSelect = t.haveSelect; t.onlyWordItem.SetActive(false); } },
        { typeof(UIParentTalkShowResultItem), c => { for (int i = 1; i <= 4; i++) Part(Part(c.gameObject, "Btn" + i, typeof(UIButton)), "Label", typeof(UILabel)); } },
        // The result pages' bottom button textures, one for each button.
        { typeof(Talk.UIParentTalkResultNew), c => ((Talk.UIParentTalkResultNew)c).buttomButtonTextures = Textures(3) },
        { typeof(UIParentAllTalkResilt), c => ((UIParentAllTalkResilt)c).buttomButtonTextures = Textures(3) },
    };

    static void SexToggles(Component page, string handler, UIToggle a, string nameA, UIToggle b, string nameB)
    {
        a.name = nameA;
        b.name = nameB;
        foreach (UIToggle t in new[] { a, b }) { t.group = 1; t.onChange.Add(new EventDelegate((MonoBehaviour)page, handler)); }
    }

    static GameObject Part(GameObject parent, string name, Type component)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.AddComponent(component);
        return go;
    }

    static void Emotions(GameObject types, GameObject words, GameObject wordPanel, int[] groups)
    {
        for (int i = 1; i <= 3; i++) Part(types, "Type" + i, typeof(UIToggle));
        words.transform.SetParent(wordPanel.transform);
        for (int i = 0; i < groups.Length; i++)
        {
            UIParentXnalChoseItem item = Part(words, "Word" + (i + 1), typeof(UIParentXnalChoseItem)).GetComponent<UIParentXnalChoseItem>();
            item.itemID = i + 1;
            item.group = Math.Max(groups[i], 1);
        }
    }

    static Texture[] Textures(int n)
    {
        Texture[] t = new Texture[n];
        for (int i = 0; i < n; i++) t[i] = new Texture2D(2, 2);
        return t;
    }

    static void Toggle(GameObject go, Component screen, int group)
    {
        UIToggle t = go.GetComponent<UIToggle>();
        t.group = group;
        t.onChange.Add(new EventDelegate((MonoBehaviour)screen, "OnToggleValueChange"));
    }

    /// <summary>Fills the engine's scene table and points every scene's HttpHelper at the backend.</summary>
    public static void Register(string backendUrl)
    {
        Engine.BeforeAwake = c =>
        {
            if (c is HttpHelper http) http.TargetUrl = backendUrl;
            if (sceneParts.TryGetValue(c.GetType(), out Action<Component> part)) part(c);
        };
        YunvaIM.YunVaImSDK.UploadUrl = new Uri(new Uri(backendUrl), "/files/upload").ToString();
        Engine.SceneRoot = new[] { typeof(UIPanel) };
        Engine.Scenes[FirstScene] = new[] { typeof(HttpHelper), typeof(UIParentLoading), typeof(UIParentComfirm), typeof(UmengAnalysis), typeof(UIParnetStartControl) };

        Scene(ParentScenesManager.Scene_FirstPage, typeof(UIParentBottomTab), typeof(UIParentFirstPageManage), typeof(UIParentBanner));
        Scene(ParentScenesManager.Scene_TestList, typeof(UIParentBottomTab), typeof(UIParentTestList));
        Scene(ParentScenesManager.Scene_Method, typeof(UIParentBottomTab), typeof(UIParentMethod));
        Scene(ParentScenesManager.Scene_My, typeof(UIParentBottomTab), typeof(UIParentMy));
        Scene(ParentScenesManager.Scene_Register, typeof(UIParentLoginManager), typeof(UIParentRegister));
        Scene(ParentScenesManager.Scene_FindPsw, typeof(UIParentLoginManager), typeof(UIParentFindPassword));

        Scene(ParentScenesManager.Scene_StartInfo, typeof(UIParentStartInfo));
        Scene(ParentScenesManager.Scene_StartTest, typeof(UIParentStartTest));
        Scene(ParentScenesManager.Scene_Login, typeof(UIParentLogin), typeof(UIParentFindPwd));   // the older find-password panel of the login page
        Scene(ParentScenesManager.Scene_Problems, typeof(UIProblemList));
        Scene(ParentScenesManager.Scene_Talk, typeof(UIParentTalk));
        Scene(ParentScenesManager.Scene_TalkResult, typeof(UIParentTalkResult));
        Scene(ParentScenesManager.Scene_TaskList, typeof(UIParentTaskList));
        Scene(ParentScenesManager.Scene_TaskCard, typeof(UIParentTaskCard));
        Scene(ParentScenesManager.Scene_Test, typeof(UIParentTest));
        Scene(ParentScenesManager.Scene_TestIntro, typeof(UIParentTestIntro));
        Scene(ParentScenesManager.Scene_TestResult, typeof(UIParentTestResult));
        Scene(ParentScenesManager.Scene_UserCenter, typeof(UIParentUserCenter));
        Scene(ParentScenesManager.Scene_UserInfo, typeof(UIParentUserInfo));
        Scene(ParentScenesManager.Scene_TalkList, typeof(UIParentTalkList));
        Scene(ParentScenesManager.Scene_Main, typeof(UIParentMainNew));
        Scene(ParentScenesManager.Scene_Training, typeof(UIParentTraining));
        Scene(ParentScenesManager.Scene_TrainingInfo, typeof(UIParentTrainingInfo));
        Scene(ParentScenesManager.Scene_MethodDetail, typeof(UIParentMethodDetail));
        Scene(ParentScenesManager.Scene_Plan, typeof(UIParentPlan));
        Scene(ParentScenesManager.Scene_GameFmlx, typeof(UIParentFmlx));
        Scene(ParentScenesManager.Scene_GameFmlxResult, typeof(UIParentFmlxResult));
        Scene(ParentScenesManager.Scene_GameFmlxResultDetail, typeof(UIParentFmlxResultDetail));
        Scene(ParentScenesManager.Scene_GameWtpgsIntro, typeof(UIParentWtpgsIntro));
        Scene(ParentScenesManager.Scene_GameWtpgs, typeof(UIParentWtpgs));
        Scene(ParentScenesManager.Scene_GameWtpgsResult, typeof(UIParentWtpgsResult));
        Scene(ParentScenesManager.Scene_GameWtpgsResultDetail, typeof(UIParentWtpgsResultDetail));
        Scene(ParentScenesManager.Scene_GameXnal, typeof(UIParentXnal));
        Scene(ParentScenesManager.Scene_GameXnalResult, typeof(UIParentXnalResult));
        Scene(ParentScenesManager.Scene_GameXnalResultDetail, typeof(UIParentXnalResultDetail));
        Scene(ParentScenesManager.Scene_GameTxy, typeof(UIParentTxy));
        Scene(ParentScenesManager.Scene_GameTxyList, typeof(UIParentTxyList));
        Scene(ParentScenesManager.Scene_GameTxyResult, typeof(UIParentTxyResult));
        Scene(ParentScenesManager.Scene_GameTxyResultDetail, typeof(UIParentTxyResultDetail));
        Scene(ParentScenesManager.Scene_GameRnl, typeof(UIParentRnl));
        Scene(ParentScenesManager.Scene_GameRnlResult, typeof(UIParentRnlResult));
        Scene(ParentScenesManager.Scene_GameWxxIntro, typeof(UIParentWxxIntro));
        Scene(ParentScenesManager.Scene_GameWxx, typeof(UIParentWxx));
        Scene(ParentScenesManager.Scene_GameWxxResult, typeof(UIParentWxxResult));
        Scene(ParentScenesManager.Scene_GameWxxLearn, typeof(UIParentWxxLearn));
        Scene(ParentScenesManager.Scene_GameGsblList, typeof(UIParentGsblList));
        Scene(ParentScenesManager.Scene_GameGsblEasy, typeof(UIParentGsblEasy));
        Scene(ParentScenesManager.Scene_GameGsblHard, typeof(UIParentGsblHard));
        Scene(ParentScenesManager.Scene_CoursePage, typeof(UIParentCourseDetailPage));
        Scene(ParentScenesManager.Scene_infroSet, typeof(UIParentInfroSet));
        Scene(ParentScenesManager.Scene_ParentPage, typeof(UIParentInforManage));
        Scene(ParentScenesManager.Scene_TrowOrijinPsw, typeof(ParentUseOriginChangePsw));
        Scene(ParentScenesManager.Scene_ThroughPhone, typeof(UIThroughPhonePsw));
        Scene(ParentScenesManager.Scene_ChildPage, typeof(UIParentBabyInfro));
        Scene(ParentScenesManager.Scene_AboutSolriVio, typeof(UIParentAboutSolriVio));
        Scene(ParentScenesManager.Scene_UpdatePsw, typeof(UIparentUpdatePsw));
        Scene(ParentScenesManager.Scene_MoreCourse, typeof(UIparentMoreCoursePage));
        Scene(ParentScenesManager.Scene_VipInfo, typeof(UIParentVipInfo));
        Scene(ParentScenesManager.Scene_PlanPreview, typeof(UIParentPlanPreview));
        Scene(ParentScenesManager.Scene_TalkListNew, typeof(UIParentTalkListNew));
        Scene(ParentScenesManager.Scene_TalkIntroPage, typeof(UIParentTalkIntro));
        Scene(ParentScenesManager.Scene_TalkNew, typeof(UIParentTalkNew));
        Scene(ParentScenesManager.Scene_TalkResultNew, typeof(Talk.UIParentTalkResultNew));
        Scene(ParentScenesManager.Scene_TalkAllResult, typeof(UIParentAllTalkResilt));
        Scene(ParentScenesManager.Scene_PlanScore, typeof(UIParentStarControl));
        Scene("parentWebView", typeof(UIWebView));
        Scene("Test", typeof(Test));
        Scene("parentHistoryPlan", typeof(UIParentHistoryPlan));
        Scene("ParentHighQualityCourse", typeof(UIParentHighQualityCourse));
    }

    /// <summary>Arguments: the backend address, then the folder for persistentDataPath, then how many frames to run (until Quit when absent).</summary>
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 1 ? args[1] : System.IO.Path.Combine(Environment.CurrentDirectory, "persistent");
        int frames = args.Length > 2 ? int.Parse(args[2]) : int.MaxValue;
        Register(args.Length > 0 ? args[0] : DefaultBackend);
        Engine.LoadScene(FirstScene);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.RunFrame();
            Thread.Sleep((int)(Engine.FrameTime * 1000));
        }
    }
}
