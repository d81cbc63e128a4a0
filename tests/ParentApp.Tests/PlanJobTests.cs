/*
 * Walks tests and plans through the player's scenes as a newly registered user. Register restarts
 * the app fresh and signs up a new phone with its SMS code, so each job test starts with no plans.
 * TakeTest opens a test's intro from the list and answers by index; ResultFromCourse reaches the
 * result page through the course's card; Subscribe chains both and accepts the plan offered.
 * OpenPlan, FinishAndRate and HistoryOf then drive the My page, a plan's page, the score page and
 * the history. PlanRulesTests instead calls the managers directly on JSON and puts back the
 * singleton fields it replaces.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Jobs 30-35 (tests and plans) run through the player's scenes as a freshly registered user.</summary>
public class PlanJobTests
{
    /// <summary>
    /// Does not settle: callers settle or wait themselves after the tap.
    /// </summary>
    static void Tap(GameObject go) { UIEventListener.Get(go).onClick(go); }
    /// <summary>
    /// Both popups belong to UIParentComfirm.instance: one tip with a button and one confirm with
    /// OK and cancel.
    /// </summary>
    static GameObject TipsBtn { get { return UIParentComfirm.instance.tipsWithBtnGo; } }
    static GameObject Confirm { get { return UIParentComfirm.instance.comfirmGo; } }

    /// <summary>Starts a fresh install and registers a new phone on the register screen, as a user does.</summary>
    static void Register()
    {
        AppRun.StartApp(true);
        AppRun.Load(ParentScenesManager.Scene_Register);
        UIParentRegister reg = AppRun.Screen<UIParentRegister>();
        // Each run asks AppRun for an unused phone, so the registration never meets an existing
        // account.
        string tel = AppRun.NewPhone();
        reg.iptUserName.value = tel;
        reg.iptUserPwd.value = "abc123";
        reg.checkCodeDown();
        AppRun.Settle();
        // The code is read from AppRun after the code request has been settled.
        reg.iptUserCheckCode.value = AppRun.SmsCode(tel);
        reg.registerDown();
        // Registration leaves the register screen once it succeeds; the user is then logged in.
        AppRun.Until(() => Application.loadedLevelName != ParentScenesManager.Scene_Register);
        Assert.Equal(ParentUser.LoginType.Login, ParentUser.getInstance().loginStatus);
    }

    /// <summary>From the test list: opens test "id" and answers each question with the answer at that index.</summary>
    static void TakeTest(string id, params int[] answers)
    {
        OpenIntro(id);
        OpenedIntroAnswer(answers);
    }

    static UIParentTestIntro OpenIntro(string id)
    {
        AppRun.Load(ParentScenesManager.Scene_TestList);
        // Matches the list item by the test id in its private testData field, among active items
        // only.
        Tap(Object.FindObjectsOfType<UIParentTestListItem>().First(i => i.gameObject.activeSelf && ItemId(i) == id).gameObject);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);
        return AppRun.Screen<UIParentTestIntro>();
    }

    /// <summary>
    /// Reads a private instance field by reflection; a wrong name makes GetField return null, and
    /// the call then throws a NullReferenceException.
    /// </summary>
    static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o); }
    static string ItemId(UIParentTestListItem i) { return Field<ParentTestItem>(i, "testData").id; }

    static void OpenedIntroAnswer(int[] answers)
    {
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);
        AppRun.Screen<UIParentTestIntro>().StartDown();
        // The test page loads after the intro's start, so the helper waits for it before
        // answering.
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_Test);
        AppRun.Settle();
        // Each index taps the answer at that position; the last answer moves the app on to the
        // result page.
        foreach (int a in answers) Answer(a);
        // The result page may come a few frames after the last answer, so the helper waits for its
        // name.
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_TestResult);
        AppRun.Settle();
    }

    static void Answer(int index)
    {
        // Answers are taken in child order, so index 0 is the first answer shown.
        UIParentTestAnswerItem[] items = AppRun.Screen<UIParentTest>().answerList.GetComponentsInChildren<UIParentTestAnswerItem>();
        Tap(items[index].gameObject);
        AppRun.Settle();
    }

    /// <summary>Home page, the course's card, then its "查看测评结果" button: the result page that offers the plan.</summary>
    static UIParentTestResult ResultFromCourse(string courseId)
    {
        AppRun.Load(ParentScenesManager.Scene_FirstPage);
        UIParentCourseListItem card = AppRun.Screen<UIParentFirstPageManage>().courseListContent.GetComponentsInChildren<UIParentCourseListItem>()
            .First(c => Field<CourseParent>(c, "courseParentData").id == courseId);
        // Opens the course card whose private courseParentData id matches courseId.
        card.gotoDetaiScene(card.gameObject);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_CoursePage, Application.loadedLevelName);
        // The course page's bottom button leads to the result page once the course's test has been
        // taken.
        AppRun.Screen<UIParentCourseDetailPage>().ButtomButton(null);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_TestResult, Application.loadedLevelName);
        return AppRun.Screen<UIParentTestResult>();
    }

    /// <summary>Takes the course's test with these answers and subscribes to the plan its result offers.</summary>
    static void Subscribe(string courseId, params int[] answers)
    {
        TakeTest(courseId, answers);
        ResultFromCourse(courseId).SubscriptionDown();
        AppRun.Settle();
        // A subscription that succeeds shows this text on the tip with a button.
        Assert.Equal("订阅成功！", AppRun.Popup(TipsBtn));
    }

    static string[] TaskRows()
    {
        AppRun.Load(ParentScenesManager.Scene_FirstPage);
        // activeInHierarchy skips rows under hidden parents; a row's label is the method button's
        // second child.
        return Object.FindObjectsOfType<UIParentsTaskItemList>().Where(t => t.gameObject.activeInHierarchy)
            .Select(t => t.methodButton.transform.GetChild(1).GetComponent<UILabel>().text).ToArray();
    }

    /// <summary>My page, the plan's card, then the plan's page with its steps.</summary>
    static UIParentPlanItem[] OpenPlan(string name)
    {
        AppRun.Load(ParentScenesManager.Scene_My);
        // The subscription card is found by the plan's name among active cards.
        UIParentMySubscription card = Object.FindObjectsOfType<UIParentMySubscription>().First(c => c.gameObject.activeSelf && c.lb_PlanName.text == name);
        card.GotoPlanDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_Plan, Application.loadedLevelName);
        // Only active steps are returned, in the order FindObjectsOfType gives them.
        return Object.FindObjectsOfType<UIParentPlanItem>().Where(i => i.gameObject.activeSelf).ToArray();
    }

    /// <summary>Finishes the one day of 亲子阅读方案 from its page (its list dragged by drag first), goes back to the page, which opens the score page, and submits these stars.</summary>
    static void FinishAndRate(int stars, float drag = 0)
    {
        UIParentPlanItem step = OpenPlan("亲子阅读方案")[0];
        // The list is moved by drag before the step opens, so HistoryOf can later check where it
        // was left.
        AppRun.Screen<UIParentPlan>().linkList.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, drag, 0));
        step.GotoMethodDetailDown();
        AppRun.Settle();
        Assert.Equal("parentWebView", Application.loadedLevelName);
        // Back from the last day's web view opens the score page instead of the plan page.
        UIParentHeader.getInstance().BackBtnDown();
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_PlanScore);
        AppRun.Settle();
        UIParentStarControl score = AppRun.Screen<UIParentStarControl>();
        // Stars are counted from 1: for 4 stars the fourth button is tapped.
        UIButton star = score.GetComponentsInChildren<UIButton>()[stars - 1];
        Tap(star.gameObject);
        // The tapped star switches to the lit sprite.
        Assert.Equal("点亮星星", star.GetComponent<UISprite>().spriteName);
        score.BtnSubmitDown();
        AppRun.Settle();
        Assert.Equal("恭喜您，评分完毕！", AppRun.Popup(TipsBtn));
        // OK on the rating tip goes back to the My page.
        Tap(TipsBtn.transform.Find("lb_OK").gameObject);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_My, Application.loadedLevelName);
    }

    /// <summary>The history page's row for this plan, then its page with the score history.</summary>
    static UIParentPlan HistoryOf(string name)
    {
        AppRun.Screen<UIParentMy>().GoHistoryPlan();
        AppRun.Settle();
        // Exactly one active history row is expected, and its label must contain the plan's name.
        UIParentHistoryPlanItem row = Object.FindObjectsOfType<UIParentHistoryPlanItem>().Single(r => r.gameObject.activeSelf);
        Assert.Contains(name, row.lb_PlanName.text);
        row.GoPlanDown();
        AppRun.Settle();
        return AppRun.Screen<UIParentPlan>();
    }

    [Fact]
    public void Job30_BrowseTestsAndOpenOnesIntro()
    {
        Register();
        AppRun.Load(ParentScenesManager.Scene_TestList);
        UIParentTestListItem[] items = Object.FindObjectsOfType<UIParentTestListItem>().Where(i => i.gameObject.activeSelf).ToArray();
        // The list shows three tests for a new user.
        Assert.Equal(3, items.Length);
        Assert.Contains(items, i => i.lblName.text.Contains("亲子沟通测评"));
        // The intro of test 1 shows its name.
        Assert.Contains("亲子沟通测评", OpenIntro("1").lblName.text);   // its last result: job 31
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job31_TakeTestWithBackAndRedoThenSeeResultAgain()
    {
        AppRun.StartApp(true);   // a guest is asked to log in first
        // A fresh start without a user is an automatic guest login.
        Assert.Equal(ParentUser.LoginType.AutoLogin, ParentUser.getInstance().loginStatus);
        OpenIntro("1").StartDown();
        AppRun.Settle();
        // A guest who starts a test gets a login confirm and stays on the intro.
        Assert.StartsWith("为保证精确性，测评需要登录", AppRun.Popup(Confirm));
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);

        Register();
        OpenIntro("1").StartDown();
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_Test);
        AppRun.Settle();
        UIParentTest test = AppRun.Screen<UIParentTest>();
        // The first question is shown; answer 0 moves on to the second.
        Assert.Contains("孩子放学回家不说话", test.lblContent.text);
        Answer(0);
        Assert.Contains("孩子和你顶嘴", test.lblContent.text);
        test.preDown();
        // Back returns to the first question.
        Assert.Contains("孩子放学回家不说话", test.lblContent.text);
        Answer(2);
        Answer(0);
        test.redoDown();   // start again: only the answers given after this count
        // After answers 2 then 0, starting again returns to the first question.
        Assert.Contains("孩子放学回家不说话", test.lblContent.text);
        Answer(1);
        Answer(1);
        Answer(1);   // 3+3+3: the "good" band
        AppRun.Until(() => Application.loadedLevelName == ParentScenesManager.Scene_TestResult);
        AppRun.Settle();
        UIParentTestResult result = AppRun.Screen<UIParentTestResult>();
        // Three answers of index 1 land in the good band, and the result page shows that band's
        // texts.
        Assert.Contains("沟通良好", result.lb_ResultDes.text);
        Assert.Contains("你能照顾到孩子的感受", result.lb_ResultDetail.text);
        Assert.Contains("继续保持", result.lb_AdviceDetail2.text);

        result.FinishDown();
        AppRun.Settle();
        UIParentTestListItem done = Object.FindObjectsOfType<UIParentTestListItem>().First(i => i.gameObject.activeSelf && ItemId(i) == "1");
        // A finished test's list item shows the button that opens its last result.
        Assert.True(done.checkResultButton.gameObject.activeSelf);
        done.CheckResultButton();
        AppRun.Settle();
        // Reopening the result calls getTestResult, which answers with code 100000 and shows the
        // same band.
        Assert.Contains("question/getTestResult -> 100000", AppRun.Log);
        Assert.Contains("沟通良好", AppRun.Screen<UIParentTestResult>().lb_ResultDes.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job32_SubscribeThePlanOfferedThenSameAgainAndAFourth()
    {
        Register();
        TakeTest("1", 0, 0, 0);   // 1+0+1: the low band offers 倾听七日方案
        UIParentTestResult result = ResultFromCourse("1");
        // btnGroup being active means the result offers a plan to subscribe.
        Assert.True(result.btnGroup.activeSelf);
        Assert.Contains("倾听七日方案", result.lb_AdviceDes.text);
        result.SubscriptionDown();
        AppRun.Settle();
        Assert.Equal("订阅成功！", AppRun.Popup(TipsBtn));
        result.SubscriptionDown();   // the same plan again
        AppRun.Settle();
        // Subscribing to the same plan again shows the already-subscribed confirm.
        Assert.StartsWith("您已订阅过该方案", AppRun.Popup(Confirm));
        Tap(TipsBtn.transform.Find("lb_OK").gameObject);
        AppRun.Settle();
        // OK on the tip then leads to the My page, and the plan is in the user's plan list.
        Assert.Equal(ParentScenesManager.Scene_My, Application.loadedLevelName);
        Assert.Contains(ParentCourseManage.GetInstance().allPlans.dictionary.Values, p => p.planName == "倾听七日方案");

        Subscribe("2", 0, 0, 0);   // 情绪管理方案
        Subscribe("3", 0, 1);      // 习惯养成方案
        AppRun.Load(ParentScenesManager.Scene_Method);   // the test method retakes test 1 from the last course's result state
        Object.FindObjectsOfType<UIParentMethodItem>().First(m => m.lbName.text.Contains("沟通小测评")).GotoMethodDetail();
        AppRun.Settle();
        OpenedIntroAnswer(new[] { 1, 1, 1 });   // the good band offers 表达提升方案, a fourth plan
        AppRun.Screen<UIParentTestResult>().SubscriptionDown();
        AppRun.Settle();
        // A fourth subscription is refused with the limit message.
        Assert.Contains("同时订阅的方案不能超过3个", AppRun.Popup(Confirm));
        AppRun.Load(ParentScenesManager.Scene_My);
        // The refusal keeps the count at three plans.
        Assert.Equal(3, ParentCourseManage.GetInstance().allPlans.Length());
        AppRun.Screen<UIParentMy>().NewOrOld();   // the older card layout, then back
        AppRun.Settle();
        // Scrolling is read while the old layout shows, then the layout is switched back before
        // the assertion.
        bool scrolls = AppRun.Screen<UIParentMy>().GetComponent<UIScrollView>().enabled;
        AppRun.Screen<UIParentMy>().NewOrOld();
        AppRun.Settle();
        Assert.True(scrolls, "three old-layout cards do not scroll");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job33_MyPlansAPlansDaysAndTodaysMethodFinished()
    {
        Register();
        Subscribe("3", 0, 1);   // 习惯养成方案: day 1 the article (a url), day 2 the test method
        // Day 1 of the new plan gives one task row, the article.
        Assert.Equal(new[] { "育儿小文章" }, TaskRows());
        AppRun.Load(ParentScenesManager.Scene_My);
        Assert.Contains("******", AppRun.Screen<UIParentMy>().lb_Hello.text);   // the masked phone
        System.Func<UIParentMySubscription> card = () => Object.FindObjectsOfType<UIParentMySubscription>().Single(c => c.gameObject.activeSelf);
        Assert.Equal(AppRun.Screen<UIParentMy>().subscriptionItem.transform.localPosition.y, card().transform.localPosition.y);   // its taller text grows it downward only
        // No day of the plan is done yet, so the card reads 0%.
        Assert.Equal("已完成 0%", card().progress.GetComponentInChildren<UILabel>().text);

        UIParentPlanItem[] steps = OpenPlan("习惯养成方案");
        // The plan has two steps: today's step shows its name in the first label, and the second
        // step is locked and shows its name in the second label.
        Assert.Equal(2, steps.Length);
        Assert.True(steps[0].lb_MethodName1.gameObject.activeSelf);
        Assert.Equal("育儿小文章", steps[0].lb_MethodName1.text);
        Assert.True(steps[1].spr_Step_Lock.gameObject.activeSelf);
        Assert.Equal("沟通小测评", steps[1].lb_MethodName2.text);
        AppRun.Load(ParentScenesManager.Scene_My);
        UIParentPlanItem.touchIndex = -1;   // as in a new run: no plan step tapped yet
        AppRun.ClearLog();
        card().GotoMethodDown();   // today's method from the card: read the article
        AppRun.Settle();
        // Doing today's method updates the user's plan on the backend, which answers with code
        // 100000.
        Assert.Contains("scheme/updateUserScheme -> 100000", AppRun.Log);
        Assert.Equal("parentWebView", Application.loadedLevelName);
        AppRun.Load(ParentScenesManager.Scene_My);
        // One of the two days done gives 1 / 2 = 50%.
        Assert.Equal("已完成 50%", card().progress.GetComponentInChildren<UILabel>().text);

        steps = OpenPlan("习惯养成方案");
        // Day 1 shows as finished, and day 2 is now the one in progress with its name in the first
        // label.
        Assert.True(steps[0].spr_Step_Finish.gameObject.activeSelf);
        Assert.True(steps[1].spr_Step_IsDo.gameObject.activeSelf);
        Assert.Equal("沟通小测评", steps[1].lb_MethodName1.text);
        // The current plan's day index moves from 1 to 2.
        Assert.Equal(2, ParentCourseManage.GetInstance().CurrentPlan.currentDayIndex);
        Assert.Empty(TaskRows());   // today's task is done
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job35_FinishingTheLastDayOpensTheScorePageAndTheStarsShowInHistory()
    {
        Register();
        Subscribe("3", 2, 0);   // 3+3: the best band offers 亲子阅读方案, one day long
        FinishAndRate(4);
        UIParentPlan plan = HistoryOf("亲子阅读方案");
        Assert.Equal("您共订阅此方案1次，学习效果分别为：", plan.lb_HistoryInfoPickUp.text);
        UIParentUserScoreItem item = plan.historyPlanSorcePackUp.GetComponentsInChildren<UIParentUserScoreItem>().Single();
        // Substring(5) drops the "yyyy-" part, so the row shows today as "MM-dd".
        Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd").Substring(5), item.lb_PlanDate.text);
        // The stars given are the stars whose yellow child is active.
        Assert.Equal(4, item.spr_Stars.Count(st => st.transform.FindChild("star_Yellow").gameObject.activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job34_DeleteAPlanAndSeeHistoryWithScoreHistory()
    {
        Register();
        Subscribe("1", 0, 0, 0);   // 倾听七日方案
        // Traced: the first tag sits at -323 + 19 = -304, and the second at -304 + 91 + 5 = -208.
        UIParentPlanTagItem[] tags = OpenPlan("倾听七日方案")[0].GetComponentsInChildren<UIParentPlanTagItem>(true);
        // 倾听 and 共情 are widened: each keeps its left edge where a one-character tag's would be, 5 apart.
        Assert.Equal(new[] { -323f + 19, -323f + 19 + 91 + 5 }, tags.Select(t => t.transform.localPosition.x));
        AppRun.Screen<UIParentPlan>().BtnDeleteDown();
        UISprite panel = Confirm.transform.Find("panel").GetComponent<UISprite>();
        // The confirm panel's height, recorded before cancel, is the value the repeated delete
        // must keep.
        int height = panel.height;
        Tap(Confirm.transform.Find("lb_Cancel").gameObject);   // 不删除, then delete after all
        AppRun.Screen<UIParentPlan>().BtnDeleteDown();
        // Reopening the delete confirm after cancel must not change the panel's height.
        Assert.Equal(height, panel.height);
        Assert.StartsWith("删除后将不会保留", AppRun.Popup(Confirm));
        Tap(Confirm.transform.Find("lb_OK").gameObject);
        AppRun.Settle();
        // After OK the delete succeeds, and the tip's OK leads to the My page with no plans left.
        Assert.Equal("删除成功", AppRun.Popup(TipsBtn));
        Tap(TipsBtn.transform.Find("lb_OK").gameObject);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_My, Application.loadedLevelName);
        Assert.Equal(0, ParentCourseManage.GetInstance().allPlans.Length());

        // The same plan is subscribed, finished and rated twice, the second time with its list
        // dragged by 200.
        Subscribe("3", 2, 0);   // 亲子阅读方案, finished and rated twice
        FinishAndRate(2);
        Subscribe("3", 2, 0);
        FinishAndRate(5, 200);
        UIParentPlan plan = HistoryOf("亲子阅读方案");
        UIPanel list = plan.linkList.GetComponent<UIPanel>();
        // The plan page keeps the list where the last drag left it.
        Assert.Equal(200, list.transform.localPosition.y);   // as the list was left
        // The visible top of the list is its y plus the clip offset, which pack up must keep.
        float clipTop = list.transform.localPosition.y + list.clipOffset.y;
        Assert.Equal("您共订阅此方案2次，学习效果分别为：", plan.lb_HistoryInfoPickUp.text);
        Assert.True(plan.btnMore.activeSelf);
        plan.BtnMoreDown();
        Assert.True(plan.historyPlanSorceMore.activeSelf);
        // The more view lists both scores, 2 and 5, in the order they were given.
        Assert.Equal(new[] { 2, 5 }, plan.historyPlanSorceMore.GetComponentsInChildren<UIParentUserScoreItem>()
            .Select(i => i.spr_Stars.Count(st => st.transform.FindChild("star_Yellow").gameObject.activeSelf)));
        plan.BtnPackDown();
        Assert.True(plan.historyPlanSorcePackUp.activeSelf);
        // Pack up changes the view but keeps the list's visible top where it was.
        Assert.Equal(clipTop, list.transform.localPosition.y + list.clipOffset.y);
        Assert.Empty(Engine.Exceptions);
    }
}

/// <summary>The rules jobs 31-35 rest on: the answers a test sends, the result and the plan it offers, a plan's days and links.</summary>
public class PlanRulesTests
{
    /// <summary>Runs the body on the app's singletons and puts back what it changed, as other tests share them.</summary>
    static void OnSingletons(System.Action body)
    {
        ParentTestManager tm = ParentTestManager.getInstance();
        // Saves each field the body may replace on the shared singletons.
        var saved = (tm.testList, tm.currentTestId, tm.progressList, tm.methodIDList, tm.linkList, ParentMethodManager.getInstance().methodList, ParentsPlan.dateList);
        // The saved values are put back in finally, so a failing assertion still restores them.
        try { body(); }
        finally { (tm.testList, tm.currentTestId, tm.progressList, tm.methodIDList, tm.linkList, ParentMethodManager.getInstance().methodList, ParentsPlan.dateList) = saved; }
    }

    [Fact]
    public void TestAsksInFirstDoOrderAndSendsTheLastAnswerOfEachQuestion()
    {
        OnSingletons(() =>
        {
            ParentTestManager tm = ParentTestManager.getInstance();
            // The first-do order "3,1" asks the question with sort 3, then the one with sort 1,
            // and skips sort 2.
            tm.initTestTitleFormJson(JsonMapper.ToObject("[{\"classifyId\":\"7\",\"classifyName\":\"n\",\"description\":\"d\",\"type\":\"1001\",\"pic\":null,\"logo\":null,\"firstDoQuestionSort\":\"3,1\",\"isTest\":\"0\"}]"));
            tm.currentTestId = "7";
            // Builds questions q1 to q3, each with sort equal to its number and two answers with
            // ids 1 and 2.
            tm.initTestDetailFormJson(JsonMapper.ToObject("[" + string.Join(",", new[] { "1", "2", "3" }.Select(n =>
                "{\"id\":\"q" + n + "\",\"question\":\"Q" + n + "\",\"sort\":\"" + n + "\",\"answerList\":[{\"answerId\":\"1\",\"answer\":\"x\"},{\"answerId\":\"2\",\"answer\":\"y\"}]}")) + "]"));
            tm.initTest();
            // Builds the list of questions to ask from the test's first-do order.
            tm.currentTest.GetCurrentQuestionList(tm.currentTest.firstDoQuestionSort);

            // Only q3 and q1 are to be asked, in that order.
            Assert.Equal(new[] { "q3", "q1" }, tm.currentTest.currentNeedDoList.dictionary.Values.Select(q => q.id));
            Assert.True(tm.isFirstQuestion);
            // q3 gets answer 1; moving on makes q1, the last question, current.
            tm.setProgress(tm.currentQuestion.id, "1");
            tm.nextHandle();
            Assert.Equal("q1", tm.currentQuestion.id);
            Assert.True(tm.isLastQuestion);
            // Going back to q3 and answering 2 replaces its earlier answer instead of adding a
            // second one.
            tm.preHandle();   // back, and a new answer replaces the first in its place
            tm.setProgress(tm.currentQuestion.id, "2");
            tm.nextHandle();
            tm.setProgress(tm.currentQuestion.id, "1");
            // Traced: one id:answer pair per question in asking order, joined by "|", giving
            // "q3:2|q1:1".
            Assert.Equal("q3:2|q1:1", tm.getProgressContent());
        });
    }

    [Fact]
    public void ResultParsesTitlesAdviceAndTheOfferedPlansLinksAndTags()
    {
        OnSingletons(() =>
        {
            ParentTestItem test = new ParentTestItem();
            // content and advice are split on "#QWER": "好" and "很好" become description and
            // content, and the advice keeps the part after the mark.
            test.initResultFromJson(JsonMapper.ToObject("{\"content\":\"好#QWER很好\",\"score\":\"7\",\"pageType\":\"1\",\"advice\":\"建议#QWER多听\",\"id\":\"5\",\"name\":\"方案\",\"isEnd\":\"1\",\"dimension\":\"1,2\",\"methodId\":\"听:1_倾听|1&共情|2,2||陪:3\"}"));
            // score "7" is parsed to the int 7, and id and name give the plan offered.
            Assert.Equal(new object[] { "好", "很好", "多听", 7, "5", "方案", "1" }, new object[] { test.resultDes, test.resultContent, test.adviseContent, test.resultScore, test.planID, test.planName, test.isEnd });
            Assert.Equal(new[] { "1", "2" }, test.dimension);
            ParentTestManager tm = ParentTestManager.getInstance();
            // methodId splits on "||" into links of the form name:methods, methods on ",", and a
            // method's tags after "_" as word|color pairs joined by "&", so the ids are 1, 2 and
            // 3.
            Assert.Equal(new[] { "1", "2", "3" }, tm.methodIDList.keyList);
            Assert.Equal(new[] { "听", "陪" }, tm.linkList.keyList);
            MethodWithTagInfo first = tm.linkList.getValue("听").methodList.getValue("1");
            // Method 1 in link 听 carries the two tags with their colors.
            Assert.Equal(new[] { "倾听:1", "共情:2" }, first.tagList.dictionary.Values.Select(t => t.word + ":" + t.color));
            // Method 2 has no "_" part, so it has no tags.
            Assert.Equal(0, tm.linkList.getValue("听").methodList.getValue("2").tagList.Length());
        });
    }

    [Fact]
    public void PlanCountsDaysFromItsLinksAndTodayFromWhatIsDone()
    {
        OnSingletons(() =>
        {
            // The method list is replaced with three methods so the plan can look up their titles.
            ParentMethodManager.getInstance().methodList = new DictionaryList<string, ParentMethod>();
            foreach (string id in new[] { "1", "2", "3" }) ParentMethodManager.getInstance().methodList.Add(id, new ParentMethod { id = id, title = "m" + id });
            ParentsPlan.dateList = new DictionaryList<string, System.Collections.Generic.List<string>>();
            // needDo gives link a with methods 1 (tag x) and 2, and link b with method 3; HD is
            // replaced by each case's haveDone value.
            string json = "{\"id\":\"9\",\"schemeId\":\"4\",\"uuid\":\"u\",\"schemeFrom\":\"1\",\"haveDone\":HD,\"needDo\":\"a:1_x|3,2||b:3\",\"courseId\":\"1\",\"courseTitle\":\"c\",\"fromType\":\"1\",\"name\":\"p\",\"status\":\"0\",\"toadyMethodStatus\":\"0\",\"methodId\":\"2\",\"createTime\":\"2016-05-03\"}";
            ParentsPlan plan = new ParentsPlan();
            plan.InitMyCourseFromJson(JsonMapper.ToObject(json.Replace("HD", "\"1\"")));

            Assert.Equal(3, plan.dayCount);   // a method in two links is one day
            // With haveDone "1", one day is done, so today is day 2 and its method is m2.
            Assert.Equal(2, plan.currentDayIndex);
            Assert.Equal(new[] { "m1", "m2", "m3" }, plan.methodList.Select(m => m.title));
            Assert.Equal("m2", plan.currentMethod.title);
            Assert.Equal(new[] { "a", "b" }, plan.linkList.keyList);
            Assert.Equal(new[] { "1", "2" }, plan.linkList.getValue("a").methodList.keyList);
            // The JSON's id becomes flagID and schemeId becomes id.
            Assert.Equal(new[] { "9", "4", "u" }, new[] { plan.flagID, plan.id, plan.uuid });

            ParentsPlan again = new ParentsPlan();
            again.InitMyCourseFromJson(JsonMapper.ToObject(json.Replace("HD", "null").Replace("2016-05-03", "2016-06-01")));
            // A null haveDone means no day is done, so today is day 1.
            Assert.Equal(1, again.currentDayIndex);
            // dateList keeps each loaded plan's createTime under its schemeId, in load order.
            Assert.Equal(new[] { "2016-05-03", "2016-06-01" }, ParentsPlan.dateList.getValue("4"));
            again.InitScoreFromJson(JsonMapper.ToObject("{\"schemeScore\":\"3|5\",\"createTime\":\"2016-05-03|2016-06-01\"}"));
            // The scores and createTime values of the score JSON are both split on "|".
            Assert.Equal(new[] { "3", "5" }, again.planScores);
            Assert.Equal(2, again.planDates.Length);
        });
    }
}
