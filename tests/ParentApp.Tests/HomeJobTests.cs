/*
 * Drives the home page and the pages it opens through the running app: AppRun boots the app and
 * loads scenes, NetTest sends backend calls for a new user, and the assertions read the components
 * those scenes build. Pictures are checked through the image cache on disk: Cached gives the file
 * path for a url, so a test can delete a file or plant a broken image before the page asks for it,
 * and AssertCached waits for a 32-pixel-wide texture and the cached file. The request log in
 * AppRun.Log is cleared before a test counts requests, so only that page's requests are counted.
 * Each test starts the app first and checks that no engine exception was raised.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 14-18: the home page, its banner, the more-course lists, a course, today's recommendation.</summary>
public class HomeJobTests
{
    /// <summary>
    /// Passing true includes inactive children, so rows that are hidden at the moment are still
    /// found.
    /// </summary>
    static T[] Under<T>(GameObject g) where T : Component { return g.GetComponentsInChildren<T>(true); }
    static void Tap(Component c) { UIEventListener.Get(c.gameObject).onClick(c.gameObject); AppRun.Settle(); }
    /// <summary>
    /// Bold markup is stripped, and repeated titles collapse to one entry in first-seen order.
    /// </summary>
    static string[] Titles(GameObject grid) { return Under<UIParentCourseListItem>(grid).Select(i => i.titleCourse.text.Replace("[b]", "").Replace("[/b]", "")).Distinct().ToArray(); }

    /// <summary>A fresh phone registered through NetTest (the app is then logged in), with plan 1 subscribed for course 1.</summary>
    static void LogInWithPlan()
    {
        AppRun.NewUser();
        NetTest.SaveUserScheme("1", "1", "1", "1");
        // Settle lets the subscription's reply be applied before a page reads the current plan.
        AppRun.Settle();
    }

    static UIParentFirstPageManage Home()
    {
        AppRun.Load(ParentScenesManager.Scene_FirstPage);
        return AppRun.Screen<UIParentFirstPageManage>();
    }

    /// <summary>
    /// Turns the backend's service url into a file url, for example "…/SDKService/service/" becomes
    /// "…/files/banner.jpg" for "banner.jpg".
    /// </summary>
    static string Pic(string name) { return AppRun.Backend.Replace("/SDKService/service/", "/files/" + name); }
    /// <summary>
    /// A cache file is named by the url's hash code, so the same url always maps to the same file
    /// within a run.
    /// </summary>
    static string Cached(string url) { return Application.persistentDataPath + "/ImageCache/" + url.GetHashCode(); }

    /// <summary>The image that a page downloaded is shown and kept in the cache under persistentDataPath.</summary>
    static void AssertCached(UITexture texture, string url)
    {
        AppRun.Until(() => texture.mainTexture != null);
        // A width of 32 tells a real download apart from the 8 by 8 images that some tests plant
        // in the cache.
        Assert.Equal(32, texture.mainTexture.width);
        Assert.True(File.Exists(Cached(url)));
    }

    [Fact]
    public void HomePageShowsBannerTasksRecommendationsAndCourses()
    {
        AppRun.StartApp();
        LogInWithPlan();
        string lostPic = Pic("banner.jpg");   // a picture the backend doesn't serve
        // The last banner is pointed at a file the backend does not serve, so the test can check
        // that a failed download leaves no cache file.
        ParentApp.getInstance().bannerList[3].picUrl = lostPic;
        File.Delete(Cached(Pic("c1.png")));   // the first course's picture is downloaded anew
        // The test at the end of this block passes only if the app downloads c2.png again instead
        // of keeping this 8 by 8 image.
        File.WriteAllBytes(Cached(Pic("c2.png")), new Texture2D(8, 8).EncodeToPNG());   // the second's cache holds a small, broken image
        // Cleared here so the count of c1.png requests below sees only this home page's requests.
        AppRun.ClearLog();
        UIParentFirstPageManage home = Home();

        UIParentBannerItem[] banners = Under<UIParentBannerItem>(AppRun.Screen<UIParentBanner>().gameObject);
        Assert.Equal(4, banners.Length);
        // Index 3 is the last of the four banners, so a left drag then a press must wrap to index
        // 0.
        UIParentBanner.list_currentIndex = 3;   // a left drag on the last page wraps to the first
        banners[3].SendMessage("OnDrag", new Vector2(-20, 0));
        banners[3].SendMessage("OnPress");
        Assert.Equal(0, UIParentBanner.list_currentIndex);
        AssertCached(banners[0].GetComponent<UITexture>(), ParentApp.getInstance().bannerList[0].picUrl);
        Assert.False(File.Exists(Cached(lostPic)));   // a failed download isn't kept
        UIParentsTaskItemList task = Under<UIParentsTaskItemList>(home.taskContent).Single();
        Assert.Equal("如何倾听孩子", task.courseLabel.text);
        Assert.Equal("倾听三步法", task.methodButton.transform.GetChild(1).GetComponent<UILabel>().text);
        Assert.True(home.taskSprite.gameObject.activeSelf);
        // The labels are padded with ideographic spaces (U+3000), which are trimmed before they
        // are compared.
        Assert.Equal(new[] { "倾听三步法", "情景对话练习", "情绪陪伴", "亲子沟通测评", "情绪管理测评" },
            Under<UIParentTodayCommand>(home.commandContent).Select(c => c.GetComponent<UILabel>().text.TrimStart('\u3000')));
        // The three course grids are compared in their shown order after bold markup is removed.
        Assert.Equal(new[] { "如何倾听孩子", "管理孩子的情绪", "培养学习习惯" }, Titles(home.courseListContent));
        Assert.Equal(new[] { "孩子不愿上学", "孩子爱发脾气" }, Titles(home.goodsCourseContent.gameObject));
        Assert.Equal(new[] { "三分钟读懂孩子", "五句话化解冲突" }, Titles(home.fasterCourseContent.gameObject));
        // The first course row of the main grid, whose picture c1.png was deleted from the cache
        // above.
        UIParentCourseListItem first = Under<UIParentCourseListItem>(home.courseListContent)[0];
        AssertCached(first.iteamTetxure, Pic("c1.png"));
        AppRun.Until(() => AppRun.Log.Contains("GET /files/c1.png "));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(AppRun.Log, "GET /files/c1.png "));   // once, not again while it downloads
        AssertCached(Course(home.courseListContent, "管理孩子的情绪").iteamTetxure, Pic("c2.png"));   // downloaded again over the broken cache

        AppRun.NewUser();   // the article plan's row above another plan's: its tap opens its article only
        NetTest.SaveUserScheme("4", "3", "1", "3");
        AppRun.Settle();
        NetTest.SaveUserScheme("1", "1", "1", "1");
        AppRun.Settle();
        // Picks the task row whose method label is the article plan's, from a home page that also
        // lists another plan's row.
        Tap(Under<UIParentsTaskItemList>(Home().taskContent).First(t => t.methodButton.transform.GetChild(1).GetComponent<UILabel>().text == "育儿小文章").methodButton);
        Assert.Equal("parentWebView", Application.loadedLevelName);
        // The article's link is opened as a web view of page.html on the backend's file path.
        Assert.Equal(Pic("page.html"), UIWebView.webViewUrl);
        Assert.Empty(Engine.Exceptions);
        AppRun.StartApp(true);   // that user's plan stays the current one otherwise
    }

    [Fact]
    public void BannerTapOpensItsPage()
    {
        AppRun.StartApp();
        // Scenes in banner order: banner i must open scenes[i].
        string[] scenes = { ParentScenesManager.Scene_CoursePage, ParentScenesManager.Scene_TestIntro, ParentScenesManager.Scene_MethodDetail, "parentWebView" };
        for (int i = 0; i < 4; i++)
        {
            // The home page is loaded again on each pass, because each banner tap leaves it.
            Home();
            Under<UIParentBannerItem>(AppRun.Screen<UIParentBanner>().gameObject)[i].SendMessage("OnClick");
            AppRun.Settle();
            Assert.Equal(scenes[i], Application.loadedLevelName);
        }
        // The last banner's web view url carries channel and token query parameters after
        // page.html.
        Assert.StartsWith(AppRun.Backend.Replace("/SDKService/service/", "/files/page.html?channel=wandoujia&token="), AppRun.Screen<UIWebView>().webView.url);
        // Together the banner taps leave course 1, test 2 and method 1 as the current ones.
        Assert.Equal("1", ParentCourseManage.GetInstance().currentCourseId);
        Assert.Equal("2", ParentTestManager.getInstance().currentTestId);
        Assert.Equal("1", ParentMethodManager.getInstance().currentMethodID);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoreCoursesListsThatCategory()
    {
        AppRun.StartApp();
        string[][] lists = { new[] { "如何倾听孩子", "管理孩子的情绪", "培养学习习惯" }, new[] { "孩子不愿上学", "孩子爱发脾气" }, new[] { "三分钟读懂孩子", "五句话化解冲突" } };
        // The three more buttons open type "1", "3" and "2" in button order, and lists holds the
        // titles expected for each in the same order.
        string[] types = { "1", "3", "2" };
        for (int i = 0; i < 3; i++)
        {
            UIParentFirstPageManage home = Home();
            GameObject more = new[] { home.moreButton, home.moreButton1, home.moreButton2 }[i];
            // Cleared so the recordLog check below sees only the log line of this tap.
            AppRun.ClearLog();
            Tap(more.transform);
            Assert.Equal(ParentScenesManager.Scene_MoreCourse, Application.loadedLevelName);
            Assert.Equal(types[i], UIParentFirstPageManage.type);
            Assert.Equal(lists[i], Titles(AppRun.Screen<UIparentMoreCoursePage>().itemContent));
            // Each open of the more-course page logs a courseList record, and the backend answers
            // with code 100000.
            Assert.Contains("log/recordLog -> 100000 logtype=courseList", AppRun.Log);
        }
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Compares the raw label text, without removing bold markup as Titles does.
    /// </summary>
    static UIParentCourseListItem Course(GameObject grid, string title)
    {
        return Under<UIParentCourseListItem>(grid).First(i => i.titleCourse.text == title);
    }

    [Fact]
    public void CourseOpensByItsType()
    {
        AppRun.StartApp();
        LogInWithPlan();
        // AssertCached below needs a 32-wide texture, so an 8 by 8 image found in the cache would
        // fail it.
        File.WriteAllBytes(Cached(Pic("c1b.png")), new Texture2D(8, 8).EncodeToPNG());   // a small, broken image in the cache
        Tap(Course(Home().courseListContent, "如何倾听孩子"));
        UIParentCourseDetailPage page = AppRun.Screen<UIParentCourseDetailPage>();
        // The detail label keeps the description's blank line as two CRLF pairs.
        Assert.Equal("倾听是沟通的第一步\r\n\r\n学会听孩子说", page.detailLabel.text);
        Assert.Contains("如何倾听孩子", page.headTitleLabel.text);
        Assert.Contains("亲子沟通测评", page.parentTestLabel.text);
        Assert.True(page.buttonButton.activeSelf);
        Assert.Equal("查看订阅方案", page.buttonButton.transform.GetChild(0).GetComponent<UILabel>().text);
        AssertCached(page.headTexture, ParentQualityCourse.GetInstance().urlPic);
        // Pressing the bottom button opens the plan page, and the current plan is then course 1's.
        page.ButtomButton(page.buttonButton);
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_Plan, Application.loadedLevelName);
        Assert.Equal("1", ParentCourseManage.GetInstance().CurrentPlan.courseId);

        Tap(Course(Home().goodsCourseContent.gameObject, "孩子不愿上学"));
        UIParentHighQualityCourse goods = AppRun.Screen<UIParentHighQualityCourse>();
        Assert.Equal("ParentHighQualityCourse", Application.loadedLevelName);
        Assert.Equal("孩子不愿上学", goods.lb_Title.text);
        Assert.Contains("早上孩子说不想去幼儿园", goods.scene.transform.Find("Texture_Bg2_White/lb_SceneContent").GetComponent<UILabel>().text);
        // Only active demo rows are counted; inactive ones may stay in the list.
        Assert.Equal(2, Under<UIParentSimulateClassItem>(goods.simulateClassItemList).Count(s => s.gameObject.activeSelf));
        Assert.Equal("先了解原因, 再一起想办法", goods.strategy.transform.Find("Texture_Bg2_White/lb_StrategyContent").GetComponent<UILabel>().text);
        Assert.Equal(new[] { "倾听三步法", "情景对话练习" }, Under<UIParentGoMethodItem>(goods.goMethodItemList).Where(m => m.gameObject.activeSelf).Select(m => m.lb_MethodName.text));
        Assert.True(goods.scene.transform.Find("Texture_Bg2_White/btn_More").gameObject.activeSelf);   // four lines of scene text
        Transform demoArrow = goods.simulateClass.transform.Find("Texture_Bg2_White/spr_SanJiao");
        float arrowY = demoArrow.localPosition.y;
        // The more button runs first and pack up second, and each must leave the same two rows and
        // the arrow's y.
        foreach (System.Action tap in new System.Action[] { goods.btn_MoreDown, goods.btn_PackUp })
        {   // more and pack up lay the rows out again, one set of each, the demo lessons' arrow where it was
            tap();
            AppRun.Settle();
            Assert.Equal(2, Under<UIParentSimulateClassItem>(goods.simulateClassItemList).Length);
            Assert.Equal(2, Under<UIParentGoMethodItem>(goods.goMethodItemList).Length);
            Assert.Equal(arrowY, demoArrow.localPosition.y);
        }
        AssertCached(goods.texture_Head, Pic("g1b.png"));
        // The first active method row opens method 1's detail page.
        Under<UIParentGoMethodItem>(goods.goMethodItemList).First(m => m.gameObject.activeSelf).Btn_GoMethodDown();
        AppRun.Settle();
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
        Assert.Equal("1", ParentMethodManager.getInstance().currentMethodID);

        Tap(Course(Home().fasterCourseContent.gameObject, "三分钟读懂孩子"));
        Assert.Equal("parentWebView", Application.loadedLevelName);
        // The quick course opens a web view whose content holds the placeholder page's text.
        Assert.Contains("占位页面", AppRun.Screen<UIWebView>().webView.content);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TodayRecommendationOpensMethodOrTest()
    {
        AppRun.StartApp();
        // Type 1 entries are methods; type 2 entries, used below, are tests.
        UIParentTodayCommand[] methods = Under<UIParentTodayCommand>(Home().commandContent).Where(c => c.type == 1).ToArray();
        // Only the first and last method are tapped, as the rotation shows one entry at a time.
        foreach (string id in new[] { methods.First().methodData.id, methods.Last().methodData.id })   // the methods the rotation shows open their detail with their three games
        {
            UIParentTodayCommand method = Under<UIParentTodayCommand>(Home().commandContent).First(c => c.type == 1 && c.methodData.id == id);
            AppRun.Until(() => method.gameObject.activeSelf, 1000);   // the rotation shows it
            AppRun.Settle();
            Tap(method);
            Assert.Equal(ParentScenesManager.Scene_MethodDetail, Application.loadedLevelName);
            Assert.Equal(id, ParentMethodManager.getInstance().currentMethodID);
            // The method's detail page builds three game rows with game info attached.
            Assert.Equal(3, Object.FindObjectsOfType<UIParentGameItem>().Count(g => g.gameInfo != null));
        }

        UIParentTodayCommand test = Under<UIParentTodayCommand>(Home().commandContent).First(c => c.type == 2);
        AppRun.Until(() => test.gameObject.activeSelf, 1000);   // the rotation shows it
        AppRun.Settle();
        Tap(test);
        Assert.Equal(ParentScenesManager.Scene_TestIntro, Application.loadedLevelName);
        // The recommended test opens its intro as test 1.
        Assert.Equal("1", ParentTestManager.getInstance().currentTestId);
        Assert.Equal(2, ParentTestManager.getInstance().testEnter);

        ParentTodayCommand today = ParentTodayCommand.GetInstance();   // a reply with one method and one test
        // RemoveRange keeps only the first entry of each list, so the next home page sees one
        // method and one test.
        today.todayCommandMethod.RemoveRange(1, today.todayCommandMethod.Count - 1);
        today.todayCommandTest.RemoveRange(1, today.todayCommandTest.Count - 1);
        UIParentTodayCommand[] shown = Under<UIParentTodayCommand>(Home().commandContent);
        // The page below was built from the trimmed lists; clearing the instance makes the next
        // home page ask for the whole list again.
        ParentTodayCommand.instance = null;   // the next home page asks for the whole list again
        // With one method and one test, the method shows first and the rotation must go on to the
        // test.
        Assert.True(shown[0].gameObject.activeSelf);
        AppRun.Until(() => shown[1].gameObject.activeSelf, 1000);   // the rotation goes on to the test
        Assert.Empty(Engine.Exceptions);
    }
}
