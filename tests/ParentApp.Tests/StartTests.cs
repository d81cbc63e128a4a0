/*
 * Starting the app with true should end on the first page, logged in by auto-login through
 * login/userAutoLogin, with each of the home page's three course lists holding more than one item
 * and no engine exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayerStartsTheAppAndFillsTheHomePage()
    {
        AppRun.StartApp(true);

        Assert.Equal(ParentScenesManager.Scene_FirstPage, Application.loadedLevelName);
        Assert.Equal(ParentUser.LoginType.AutoLogin, ParentUser.getInstance().loginStatus);
        Assert.Contains("login/userAutoLogin", AppRun.Log);
        UIParentFirstPageManage home = AppRun.Screen<UIParentFirstPageManage>();
        Assert.True(home.courseListContent.GetComponentsInChildren<UIParentCourseListItem>().Length > 1);
        Assert.True(home.goodsCourseContent.GetComponentsInChildren<UIParentCourseListItem>().Length > 1);
        Assert.True(home.fasterCourseContent.GetComponentsInChildren<UIParentCourseListItem>().Length > 1);
        Assert.Empty(Engine.Exceptions);
    }
}
