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
        // The four tab toggles in tab order, each with its icon sprite.
        { typeof(UIParentBottomTab), c => { for (int i = 0; i < 4; i++) Part(c.gameObject, "tab" + i, typeof(UIToggle)).GetComponent<UIToggle>().transform.Find("icon").gameObject.AddComponent<UISprite>(); } },
        // A home page plan row's method button: its icon, then its label.
        { typeof(UIParentsTaskItemList), c => { foreach (string n in new[] { "icon", "Label" }) Part(((UIParentsTaskItemList)c).methodButton.gameObject, n, typeof(UILabel)); } },
        // The gsbl list's two mode toggles, and the easy screen's two choice toggles (its tglChoise fields); each pair a group calling OnToggleValueChange.
        { typeof(UIParentGsblList), c => { foreach (string n in new[] { "EasyMode", "HardMode" }) Toggle(Part(c.gameObject, n, typeof(UIToggle)), c, 7); } },
        { typeof(UIParentGsblEasy), c => { UIParentGsblEasy e = (UIParentGsblEasy)c; e.tglChoise1.name = "ChoiseItem1"; e.tglChoise2.name = "ChoiseItem2"; Toggle(e.tglChoise1.gameObject, c, 8); Toggle(e.tglChoise2.gameObject, c, 8); } },
        // The hard screen's two speaker arrows in its result panel: the model recording's, then the user's.
        { typeof(UIParentGsblHard), c => { foreach (string n in new[] { "rightSound", "userSound" }) Part(((UIParentGsblHard)c).goContentResult, n, typeof(UISpriteAnimation)).AddComponent<UISprite>(); } },
        // The old talk screen: each answer label sits on its button (with its collider), the confirm window holds its button.
        { typeof(UIParentTalk), c => { UIParentTalk t = (UIParentTalk)c; for (int i = 0; i < t.answerTalkLblList.Length; i++) { t.answerTalkBtnList[i].gameObject.AddComponent<BoxCollider>(); t.answerTalkLblList[i].transform.SetParent(t.answerTalkBtnList[i].transform); } Part(t.confirmObj, "btnOk", typeof(UIButton)); } },
        // A star rating's sprite names: full, half, empty.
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

    static GameObject Part(GameObject parent, string name, Type component)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.AddComponent(component);
        return go;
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

        Scene(ParentScenesManager.Scene_FirstPage, typeof(UIParentBottomTab), typeof(UIParentFirstPageManage));
        Scene(ParentScenesManager.Scene_TestList, typeof(UIParentBottomTab), typeof(UIParentTestList));
        Scene(ParentScenesManager.Scene_Method, typeof(UIParentBottomTab), typeof(UIParentMethod));
        Scene(ParentScenesManager.Scene_My, typeof(UIParentBottomTab), typeof(UIParentMy));
        Scene(ParentScenesManager.Scene_Register, typeof(UIParentLoginManager), typeof(UIParentRegister));
        Scene(ParentScenesManager.Scene_FindPsw, typeof(UIParentLoginManager), typeof(UIParentFindPassword));

        Scene(ParentScenesManager.Scene_StartInfo, typeof(UIParentStartInfo));
        Scene(ParentScenesManager.Scene_StartTest, typeof(UIParentStartTest));
        Scene(ParentScenesManager.Scene_Login, typeof(UIParentLogin));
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
