/*
 * Tests the parent app's account screens end to end. Each test starts or relaunches the app
 * through AppRun, fills input fields and calls the screens' handlers as taps would, then runs
 * frames until replies are handled. It then checks the tip or popup text, the loaded scene, the
 * ParentUser singleton and request lines in AppRun.Log such as "login/login -> 100000". Account
 * holds the shared steps: reading the three UIParentComfirm popups, tapping a popup button,
 * running a handler and returning its tip, and registering a fresh phone through the register
 * page. The ParentUser and ParentApp singletons, PlayerPrefs, Application fields and the log are
 * shared by every test, so most tests start with AppRun.StartApp, clear the log just before the
 * step they check, and end by asserting Engine.Exceptions is empty.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using S = ParentScenesManager;

/// <summary>What the account jobs share: the popups' texts, a tap, a user registered through the app's own screens.</summary>
static class Account
{
    /// <summary>
    /// Calls getInstance on every read rather than caching the object, so after Relaunch nulls the
    /// singleton field this returns the new user instead of the one from the previous run.
    /// </summary>
    public static ParentUser User { get { return ParentUser.getInstance(); } }
    /// <summary>
    /// Each of these three reads one UIParentComfirm popup through AppRun.Popup: its lblContent
    /// text while the popup is active, and null while it is hidden. So Assert.Null on Confirm means
    /// no confirm popup was shown.
    /// </summary>
    public static string Tip() { return AppRun.Popup(UIParentComfirm.instance.tipsGo); }
    public static string TipBtn() { return AppRun.Popup(UIParentComfirm.instance.tipsWithBtnGo); }
    public static string Confirm() { return AppRun.Popup(UIParentComfirm.instance.comfirmGo); }
    /// <summary>
    /// Finds the named child under the popup and calls the onClick delegate held by its
    /// UIEventListener, which is what a click on that button runs.
    /// </summary>
    public static void Tap(GameObject popup, string button) { GameObject b = popup.transform.Find(button).gameObject; UIEventListener.Get(b).onClick(b); }

    /// <summary>Runs a handler and waits for its replies; returns the tip it showed (also when a scene change followed it), else null.</summary>
    public static string Do(System.Action tap)
    {
        // The tip label is fetched before the tap so its text can be cleared first.
        UILabel tip = UIParentComfirm.instance.tipsGo.transform.Find("lblContent").GetComponent<UILabel>();
        // Clearing it keeps a tip left over from an earlier step from being returned as this
        // handler's tip.
        tip.text = null;
        tap();
        // Settle runs frames until no reply is awaited and any scene load has come through, so the
        // handler's network replies have been processed before the label is read.
        AppRun.Settle();
        // The label is read directly instead of through Tip(), so a tip still counts after a
        // following scene change has hidden its popup. When the handler shows nothing, as the baby
        // page's successful save does, the result is null.
        return string.IsNullOrEmpty(tip.text) ? null : tip.text;
    }

    /// <summary>A new phone registered with this password through the register page (SMS code, then register); it is logged in.</summary>
    public static string NewUser(string pwd = "abc123")
    {
        // A number not used in this run, so the register request cannot be refused as already
        // registered.
        string tel = AppRun.NewPhone();
        AppRun.Load(S.Scene_Register);
        UIParentRegister reg = AppRun.Screen<UIParentRegister>();
        reg.iptUserName.value = tel;
        // Checking the send tip here makes a refused SMS send fail at this line rather than later
        // at registration.
        Assert.Equal("验证码马上发送到您手机，请查收", Do(reg.checkCodeDown));
        // The code is read from what the backend printed for this phone. This must come after Do
        // has settled the send request, or the line is not in the log yet.
        reg.iptUserCheckCode.value = AppRun.SmsCode(tel);
        reg.iptUserPwd.value = pwd;
        Do(reg.registerDown);
        // Callers rely on being logged in as the new user, so registration is checked to have
        // logged in.
        Assert.Equal(ParentUser.LoginType.Login, User.loginStatus);
        return tel;
    }

    /// <summary>A new run of the app on this device: a fresh user object, while the stored prefs stay.</summary>
    public static void Relaunch()
    {
        // Failing here ties any exception that was logged to the run that raised it, not to the
        // relaunched one.
        Assert.Empty(Engine.Exceptions);   // a new run starts with a clear console
        // Nulls ParentUser's private static instance field by reflection so getInstance builds a
        // new object, as a new process would. PlayerPrefs are left alone, so a stored login token
        // survives the relaunch.
        typeof(ParentUser).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AppRun.StartApp();
    }
}

/// <summary>
/// Start-up paths: an optional update, a forced update, no network, and an up-to-date version.
/// </summary>
public class AccountStartTests
{
    [Fact]
    public void StartUpAsksForAnUpdateOnAnOldVersionElseGoesHome()
    {
        // The finally block puts the version and reachability back, so other tests start from
        // version 1.0.0 with a network whether or not an assertion here failed.
        try
        {
            Application.version = "0.9.5";   // below the backend's version 1.0.0: optional update
            // Each stage clears isGetUpdate, checks for leftover exceptions and resets the engine
            // before loading the first scene, so it begins like a new launch.
            ParentApp.getInstance().isGetUpdate = false;
            Assert.Empty(Engine.Exceptions);
            Engine.Reset();
            AppRun.Load(ParentPlayer.FirstScene);
            // The optional update is offered in the confirm popup, and the app waits on the first
            // scene until it is answered.
            Assert.Equal("发现新版本1.0.0\r\n修复了一些问题", Account.Confirm());
            Assert.Equal(ParentPlayer.FirstScene, Application.loadedLevelName);
            Account.Tap(UIParentComfirm.instance.comfirmGo, "lb_Cancel");
            // Cancel lets start-up continue to the home page; Until throws a TimeoutException with
            // the log's tail if the page never loads.
            AppRun.Until(() => Application.loadedLevelName == S.Scene_FirstPage);

            Application.version = "0.8.0";   // below its minVersion 0.9.0: forced
            ParentApp.getInstance().isGetUpdate = false;
            Assert.Empty(Engine.Exceptions);
            Engine.Reset();
            AppRun.Load(ParentPlayer.FirstScene);
            // The forced update uses the popup with only an OK button, so there is no way to skip
            // it.
            Assert.Equal("发现新版本1.0.0\r\n修复了一些问题", Account.TipBtn());
            Account.Tap(UIParentComfirm.instance.tipsWithBtnGo, "lb_OK");
            // Forty frames instead of the default ten, before waiting for the engine to go idle.
            AppRun.Settle(40);
            // OK opens the app's update URL, shown by it being the last URL opened, and the app
            // stays on the first scene.
            Assert.Equal(ParentApp.getInstance().updateUrl, Application.OpenedUrls[Application.OpenedUrls.Count - 1]);
            Assert.EndsWith("/files/page.html", ParentApp.getInstance().updateUrl);
            Assert.Equal(ParentPlayer.FirstScene, Application.loadedLevelName);

            // With no network, start-up shows a tip whose OK button asks the engine to quit.
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.Empty(Engine.Exceptions);
            Engine.Reset();
            AppRun.Load(ParentPlayer.FirstScene);
            Assert.Equal("手机没有联网，请设置.", Account.TipBtn());
            Account.Tap(UIParentComfirm.instance.tipsWithBtnGo, "lb_OK");
            Assert.True(Engine.QuitRequested);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.version = "1.0.0";
            ParentApp.getInstance().isGetUpdate = false;
            // Clearing the log first makes the assertion below see only this start's requests.
            AppRun.ClearLog();
            Assert.Empty(Engine.Exceptions);
            AppRun.StartApp();
            // Request lines are logged as the path, an arrow and the result code; the whole file
            // checks them against 100000.
            Assert.Contains("client/update -> 100000", AppRun.Log);
            // The version equals the one the backend offers, so no update popup appears.
            Assert.Null(Account.Confirm());
            Assert.Empty(Engine.Exceptions);
        }
        finally { Application.version = "1.0.0"; Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    [Fact]
    public void GuestSessionAndStoredTokenSession()
    {
        // With no token and NotLogin, the relaunch has no stored login and starts a guest session
        // through userAutoLogin.
        Account.User.deleteLocalToken();   // as a log-out leaves it
        Account.User.loginStatus = ParentUser.LoginType.NotLogin;
        AppRun.ClearLog();
        Account.Relaunch();
        Assert.Contains("login/userAutoLogin -> 100000", AppRun.Log);
        Assert.Equal(ParentUser.LoginType.AutoLogin, Account.User.loginStatus);
        // Kept so the test can show below that the visitor button returns to this same guest id.
        string guest = Account.User.userID;
        Assert.NotEqual("", guest);
        AppRun.Screen<UIParentBottomTab>().button3Down();   // 我的: a guest gets the login page, whose visitor button goes back
        AppRun.Settle();
        Assert.Equal(S.Scene_Login, Application.loadedLevelName);
        AppRun.Screen<UIParentLogin>().vistorDown();
        // Waits for the login scene to be left, then checks that it went to the home page.
        AppRun.Until(() => Application.loadedLevelName != S.Scene_Login);
        Assert.Equal(S.Scene_FirstPage, Application.loadedLevelName);

        string tel = Account.NewUser();
        string id = Account.User.userID;
        AppRun.ClearLog();
        // Registration stored a token, so this relaunch logs in through autoLogin and also fetches
        // adverts and user info.
        Account.Relaunch();
        Assert.Contains("login/autoLogin -> 100000", AppRun.Log);
        Assert.Contains("advertisement/advList -> 100000", AppRun.Log);
        Assert.Contains("user/userInfoGet -> 100000", AppRun.Log);
        Assert.Equal(ParentUser.LoginType.Login, Account.User.loginStatus);
        Assert.Equal(id, Account.User.userID);
        // After an auto-login the user's Name is the phone it registered with.
        Assert.Equal(tel, Account.User.Name);

        AppRun.Load(S.Scene_Login);
        AppRun.ClearLog();
        // The visitor button, pressed while logged in, switches back to a guest session with the
        // earlier guest id.
        AppRun.Screen<UIParentLogin>().vistorDown();
        AppRun.Until(() => Application.loadedLevelName != S.Scene_Login);
        Assert.Contains("login/userAutoLogin -> 100000", AppRun.Log);
        Assert.Equal(ParentUser.LoginType.AutoLogin, Account.User.loginStatus);
        Assert.Equal(guest, Account.User.userID);
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountLoginTests
{
    [Fact]
    public void LoginChecksInputThenLogsInOrOffersRegistration()
    {
        AppRun.StartApp();
        string tel = Account.NewUser("abc123");
        AppRun.Load(S.Scene_Login);
        UIParentLogin login = AppRun.Screen<UIParentLogin>();
        AppRun.ClearLog();
        // Ten digits fail the phone check, so the tip comes before any request is sent.
        login.iptUserName.value = "1234567890";
        login.iptUserPwd.value = "abc123";
        Assert.Equal("请输入正确的手机号码", Account.Do(login.loginDown));
        // The phone padded with spaces gets past the phone check, because the next tip is the
        // password one; the five-character password then fails.
        login.iptUserName.value = " " + tel + " ";
        login.iptUserPwd.value = "abc12";
        Assert.Equal("请输入正确的密码", Account.Do(login.loginDown));
        // Neither local refusal reached the backend.
        Assert.DoesNotContain("login/login", AppRun.Log);

        login.iptUserPwd.value = "abc999";
        // The input is well formed but does not match the account, so this tip comes from the
        // backend's reply.
        Assert.Equal("手机号和密码不匹配，请重新输入", Account.Do(login.loginDown));

        login.iptUserName.value = AppRun.NewPhone();
        login.iptUserPwd.value = "abc123";
        Account.Do(login.loginDown);
        // An unregistered phone gets a confirm popup, and its OK button leads to the register
        // scene.
        Assert.Equal("该手机号未注册", Account.Confirm());
        Account.Tap(UIParentComfirm.instance.comfirmGo, "lb_OK");
        AppRun.Settle();
        Assert.Equal(S.Scene_Register, Application.loadedLevelName);

        AppRun.Load(S.Scene_Login);
        // The screen is fetched again because the component found earlier belonged to the scene
        // that was unloaded.
        login = AppRun.Screen<UIParentLogin>();
        login.iptUserName.value = tel;
        login.iptUserPwd.value = "abc123";
        AppRun.ClearLog();
        Account.Do(login.loginDown);
        Assert.Contains("login/login -> 100000", AppRun.Log);
        // A successful login also fetches the user's scheme, and the app stores the phone and
        // password on ParentUser.
        Assert.Contains("scheme/findUserScheme -> 100000", AppRun.Log);
        Assert.Equal(ParentUser.LoginType.Login, Account.User.loginStatus);
        Assert.Equal(tel, Account.User.Name);
        Assert.Equal("abc123", Account.User.Pwd);
        Assert.NotEqual(S.Scene_Login, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountRegisterTests
{
    [Fact]
    public void RegisterWithTheSmsCodeAndItsRefusals()
    {
        AppRun.StartApp();
        string taken = Account.NewUser();
        string tel = AppRun.NewPhone();
        AppRun.Load(S.Scene_Register);
        UIParentRegister reg = AppRun.Screen<UIParentRegister>();
        // Swapping the first digit for 2 makes the number invalid, as the input-rule test at the
        // end of this file shows for IsTelephone.
        reg.iptUserName.value = "2" + tel.Substring(1);
        Assert.Equal("请输入正确的手机号码", Account.Do(reg.checkCodeDown));
        reg.iptUserName.value = tel;
        Assert.Equal("验证码马上发送到您手机，请查收", Account.Do(reg.checkCodeDown));
        // After the code is sent, the register page hides sendMessageSprite.
        Assert.False(reg.sendMessageSprite.gameObject.activeSelf);
        reg.iptUserPwd.value = "abc123";
        Assert.Equal("请输入验证码", Account.Do(reg.registerDown));
        // Picks a code that cannot be the real one: "000000" unless that is the sent code, in
        // which case "111111".
        reg.iptUserCheckCode.value = AppRun.SmsCode(tel) == "000000" ? "111111" : "000000";
        reg.iptUserPwd.value = "abc";
        // With a code filled in, a short password is refused before the code is checked.
        Assert.Equal("密码长度需要大于6位，且小于12位，字母和数字", Account.Do(reg.registerDown));
        reg.iptUserPwd.value = "abc123";
        Assert.Equal("验证码错误", Account.Do(reg.registerDown));

        reg.iptUserName.value = taken;
        // The taken phone gets a new code too, so only the already-registered refusal can be
        // shown.
        Account.Do(reg.checkCodeDown);
        reg.iptUserCheckCode.value = AppRun.SmsCode(taken);
        Account.Do(reg.registerDown);
        Assert.Equal("该手机号已注册", Account.Confirm());
        Account.Tap(UIParentComfirm.instance.comfirmGo, "lb_OK");
        AppRun.Settle();
        // OK on that popup goes to the login page.
        Assert.Equal(S.Scene_Login, Application.loadedLevelName);

        AppRun.Load(S.Scene_Register);
        reg = AppRun.Screen<UIParentRegister>();
        reg.iptUserName.value = tel;
        Account.Do(reg.checkCodeDown);
        reg.iptUserCheckCode.value = AppRun.SmsCode(tel);
        reg.iptUserPwd.value = "abc123";
        Account.Do(reg.registerDown);
        Assert.Equal(ParentUser.LoginType.Login, Account.User.loginStatus);
        Assert.Equal(tel, Account.User.Name);
        Assert.Equal(S.Scene_ChildPage, Application.loadedLevelName);
        // After a new registration the baby page opens with type 1.
        Assert.Equal(1, UIParentBabyInfro.type);
        AppRun.Screen<UIParentBabyInfro>().GoToParentPage();   // the header's skip, then the parent page's
        AppRun.Settle();
        Assert.Equal(S.Scene_ParentPage, Application.loadedLevelName);
        // A new user's parent page shows the default nickname text.
        Assert.Equal("您的昵称", AppRun.Screen<UIParentInforManage>().nameLabel.text);
        AppRun.Screen<UIParentInforManage>().UserInfroReturn();
        AppRun.Settle();
        Assert.Equal(S.Scene_My, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountPasswordTests
{
    /// <summary>
    /// Logs in through the login page and asserts the login reply was logged, which proves the
    /// backend accepts that password.
    /// </summary>
    static void LogIn(string tel, string pwd)
    {
        AppRun.Load(S.Scene_Login);
        UIParentLogin login = AppRun.Screen<UIParentLogin>();
        login.iptUserName.value = tel;
        login.iptUserPwd.value = pwd;
        AppRun.ClearLog();
        Account.Do(login.loginDown);
        Assert.Contains("login/login -> 100000", AppRun.Log);
    }

    [Fact]
    public void ForgottenPasswordIsResetWithTheSmsCode()
    {
        AppRun.StartApp();
        string tel = Account.NewUser("abc123");
        AppRun.Load(S.Scene_FindPsw);
        UIParentFindPassword find = AppRun.Screen<UIParentFindPassword>();
        find.iptUserName.value = tel;
        Assert.Equal("验证码马上发送到您手机，请查收", Account.Do(find.checkCodeDown));
        find.iptUserPwd.value = "new1";
        // Here the password format is refused before the missing code is asked for.
        Assert.Equal("密码长度需要大于6位，且小于12位，字母和数字", Account.Do(find.registerDown));
        find.iptUserPwd.value = "new456";
        Assert.Equal("请输入验证码", Account.Do(find.registerDown));
        find.iptUserCheckCode.value = AppRun.SmsCode(tel);
        AppRun.ClearLog();
        // The reset sends pwdFindBack, then logs in with the new password and lands on the home
        // page.
        Account.Do(find.registerDown);
        Assert.Contains("user/pwdFindBack -> 100000", AppRun.Log);
        Assert.Contains("login/login -> 100000", AppRun.Log);
        Assert.Equal("new456", Account.User.Pwd);
        Assert.Equal(S.Scene_FirstPage, Application.loadedLevelName);
        LogIn(tel, "new456");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void OlderPanelOfTheLoginPageSendsANewPasswordBySms()
    {
        AppRun.StartApp();
        string tel = Account.NewUser("abc123");
        AppRun.Load(S.Scene_Login);
        // This panel lives in the login scene itself, so no other scene is loaded.
        UIParentFindPwd panel = AppRun.Screen<UIParentFindPwd>();
        panel.iptUserName.value = "123";
        Assert.Equal("请输入正确的手机号码", Account.Do(panel.findDown));
        // A trailing space is accepted here as it is on the login page.
        panel.iptUserName.value = tel + " ";
        Assert.Equal("密码将会短信发送到您的手机，请查收", Account.Do(panel.findDown));
        // The new password is taken from the SMS line the backend logged, through the regex's
        // first group, and LogIn proves it works.
        string sent = System.Text.RegularExpressions.Regex.Match(AppRun.Log, "SMS to " + tel + ": new password (\\w+)").Groups[1].Value;
        LogIn(tel, sent);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChangeWithTheOldPasswordChecksFourThings()
    {
        AppRun.StartApp();
        string tel = Account.NewUser("abc123");
        AppRun.Load(S.Scene_infroSet);
        // Reaches the old-password page through settings and the choice page; the null passed in
        // is the handler's sender argument.
        AppRun.Screen<UIParentInfroSet>().GotoSelectChangePassword();
        AppRun.Settle();
        AppRun.Screen<UIparentUpdatePsw>().UseOriginPsw(null);
        AppRun.Settle();
        ParentUseOriginChangePsw page = AppRun.Screen<ParentUseOriginChangePsw>();
        // Fills the three fields and runs the complete handler with its button, returning the tip.
        // Each call below breaks one rule while the other fields are valid, so each tip belongs to
        // that rule.
        System.Func<string, string, string, string> submit = (old, pwd, again) =>
        {
            page.originInput.value = old;
            page.newInput.value = pwd;
            page.sureNewInput.value = again;
            return Account.Do(() => page.CompelteButton(page.compeleteButton));
        };
        Assert.Equal("原登录密码输入不正确", submit("abc124", "new456", "new456"));
        Assert.Equal("密码长度需要大于6位，且小于12位，字母和数字", submit("abc123", "new", "new"));
        Assert.Equal("新密码与原密码重复，请设置不一样的新密码", submit("abc123", "abc123", "abc123"));
        Assert.Equal("再次输入的新密码与设置的新密码不一致哦~", submit("abc123", "new456", "new457"));
        Assert.Equal("密码修改成功", submit("abc123", "new456", "new456"));
        // A successful change returns to the settings scene and stores the new password on the
        // user.
        Assert.Equal(S.Scene_infroSet, Application.loadedLevelName);
        Assert.Equal("new456", Account.User.Pwd);
        LogIn(tel, "new456");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChangeBySmsCode()
    {
        AppRun.StartApp();
        string tel = Account.NewUser("abc123");
        AppRun.Load(S.Scene_UpdatePsw);
        AppRun.ClearLog();
        // Opening the SMS page sends a code: the log was cleared just before, and a code for this
        // phone is found right after.
        AppRun.Screen<UIparentUpdatePsw>().ThroughPhone(null);
        AppRun.Settle();
        UIThroughPhonePsw page = AppRun.Screen<UIThroughPhonePsw>();
        // Masks an 11-digit phone as its first three digits, six stars and its last two, for
        // example 13900000123 as 139******23.
        Assert.Equal(tel.Substring(0, 3) + "******" + tel.Substring(9), page.phoneNumberShowLabel.text);
        string code = AppRun.SmsCode(tel);
        Assert.NotNull(code);
        page.passwordInput.value = "new456";
        Assert.Equal("请输入验证码", Account.Do(page.OverButton));
        page.inputMessage.value = code;
        // A space makes the password fail the format check, like the six-character "abc 123" in
        // the input-rule test.
        page.passwordInput.value = "new 45";
        Assert.Equal("密码长度需要大于6位，且小于12位，字母和数字", Account.Do(page.OverButton));
        page.passwordInput.value = "abc123";
        // Reusing the current password is refused even with a valid SMS code.
        Assert.Equal("新密码与原密码重复，请设置不一样的新密码", Account.Do(page.OverButton));
        page.passwordInput.value = "new456";
        Assert.Equal("修改成功", Account.Do(page.OverButton));
        Assert.Equal(S.Scene_infroSet, Application.loadedLevelName);
        LogIn(tel, "new456");
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountSettingsTests
{
    [Fact]
    public void SettingsShowAboutClearTheCacheAndLogOut()
    {
        AppRun.StartApp();
        string tel = Account.NewUser();
        AppRun.Load(S.Scene_infroSet);
        UIParentInfroSet set = AppRun.Screen<UIParentInfroSet>();
        Assert.Equal(tel.Substring(0, 3) + "******" + tel.Substring(9), set.phoneNumberShowLabel.text);
        // Caching.Cleaned records each cache clear, so one clear adds exactly one entry.
        int cleaned = Caching.Cleaned.Count;
        set.ClearCache();
        Assert.Equal(cleaned + 1, Caching.Cleaned.Count);
        set.AboutButton();
        AppRun.Settle();
        Assert.Equal(S.Scene_AboutSolriVio, Application.loadedLevelName);

        AppRun.Load(S.Scene_infroSet);
        set = AppRun.Screen<UIParentInfroSet>();
        // Calls the exit button's listener as a tap; when logged in, this logs out, removes the
        // token and opens the login page.
        UIEventListener.Get(set.exitButton).onClick(set.exitButton);
        AppRun.Settle();
        Assert.Equal(S.Scene_Login, Application.loadedLevelName);
        Assert.Equal(ParentUser.LoginType.NotLogin, Account.User.loginStatus);
        Assert.Null(Account.User.LocalToken);

        AppRun.Load(S.Scene_infroSet);   // not logged in: it asks to log in
        set = AppRun.Screen<UIParentInfroSet>();
        UIEventListener.Get(set.exitButton).onClick(set.exitButton);
        Assert.Equal("您尚未登录，请登录", Account.TipBtn());
        Account.Tap(UIParentComfirm.instance.tipsWithBtnGo, "lb_OK");
        AppRun.Settle();
        Assert.Equal(S.Scene_Login, Application.loadedLevelName);
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountProfileTests
{
    /// <summary>
    /// Finds the button with FindChild and runs its click listener.
    /// </summary>
    static void Click(GameObject panel, string button) { GameObject b = panel.transform.FindChild(button).gameObject; UIEventListener.Get(b).onClick(b); }

    [Fact]
    public void FirstTimeChildSexAndAgeAreSavedAndReadBack()
    {
        AppRun.StartApp();
        Account.NewUser();
        // The static page mode is set before the scene loads; GetInfo walks from sex through age
        // to sub-age.
        UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.GetInfo;
        AppRun.Load(S.Scene_StartInfo);
        UIParentStartInfo page = AppRun.Screen<UIParentStartInfo>();
        Assert.True(page.PanelChildSex.activeSelf);
        Click(page.PanelChildSex, "ButtonSexGirl");
        Assert.True(page.PanelChildAge.activeSelf);
        Click(page.PanelChildAge, "ButtonAge2");
        Assert.True(page.PanelChildAgeSub2.activeSelf);
        AppRun.ClearLog();
        // The last choice sends userInfoUpdate and moves on to the starter test.
        Click(page.PanelChildAgeSub2, "ButtonAge3");
        AppRun.Settle();
        Assert.Contains("user/userInfoUpdate -> 100000", AppRun.Log);
        Assert.Equal(S.Scene_StartTest, Application.loadedLevelName);
        Account.User.Sex = 3;   // forget them locally: the backend's copy comes back
        Account.User.age1 = Account.User.age2 = 0;
        AppRun.Load(S.Scene_VipInfo);
        // The girl button reads back as 公主, and ButtonAge2 with ButtonAge3 as 小学 and 三年级, which
        // shows the backend's copy was reloaded.
        Assert.Equal("公主", AppRun.Screen<UIParentVipInfo>().lb_BabySex.text);
        Assert.Equal("小学", Account.User.Age1Str);
        Assert.Equal("三年级", Account.User.Age2Str);

        UIParentStartInfo.pageMode = UIParentStartInfo.PageMode.ModifyInfo;   // the sex alone, changed later
        UIParentStartInfo.panelName = UIParentStartInfo.PanelName.ChildSex;
        // In ModifyInfo mode with only the sex panel, the page returns to oriScene after the
        // change.
        UIParentStartInfo.oriScene = S.Scene_VipInfo;
        AppRun.Load(S.Scene_StartInfo);
        Click(AppRun.Screen<UIParentStartInfo>().PanelChildSex, "ButtonSexBoy");
        AppRun.Settle();
        Assert.Equal(S.Scene_VipInfo, Application.loadedLevelName);
        Assert.Equal("王子", AppRun.Screen<UIParentVipInfo>().lb_BabySex.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StarterQuestionnairePicksAProblemAndTheListShowsIt()
    {
        AppRun.StartApp();
        Account.NewUser();
        AppRun.Load(S.Scene_StartTest);
        UIParentStartTest test = AppRun.Screen<UIParentStartTest>();
        // Problems 1, 2 and 3: the first page holds five questions and the second page one.
        Assert.Equal(new[] { 1, 2, 3 }, ParentHallData.getInstance().ProblemList.keyList);
        Assert.Equal("1/2", test.lblPage.text);
        Assert.True(test.firstGo.activeSelf);
        System.Func<UIStartTestItem[]> items = () => test.pageGo.transform.FindChild("QuestionContainer").GetComponentsInChildren<UIStartTestItem>();
        Assert.Equal(5, items().Length);
        // Questions are told apart by ItemID; the first page's item 3 is chosen here.
        foreach (UIStartTestItem item in items()) if (item.ItemID == 3) Tap(item);
        test.NextPageDown();
        AppRun.Settle();
        Assert.Equal("2/2", test.lblPage.text);
        Assert.True(test.lastGo.activeSelf);
        Assert.Single(items());
        Tap(items()[0]);   // item 6 (problem 3)
        test.PrePageDown();
        AppRun.Settle();
        foreach (UIStartTestItem item in items()) if (item.ItemID == 5) Tap(item);   // problem 3 again: 2 against 1
        test.SubmitDown();
        AppRun.Settle();
        // The submitted answers give problem 3 as the result, and the problems list opens.
        Assert.Equal(3, ParentAppStartTest.getInstance().testResult);
        Assert.Equal(S.Scene_Problems, Application.loadedLevelName);

        UIProblemList list = AppRun.Screen<UIProblemList>();
        UIProblemItem[] rows = list.DragPanel.GetComponentsInChildren<UIProblemItem>();
        Assert.Equal(3, rows.Length);   // one row a problem, though the list is built at start and again on the reply
        Assert.Contains(rows, r => r.ProblemID == 3 && r.uiSprite.spriteName == "学习习惯测评");
        Assert.True(list.IntroPanel.activeSelf);
        // The intro panel's background sprite is named after the result problem.
        Assert.Equal("蒙版-3", list.spriteIntroPanelBg.spriteName);
        list.OnIntroNext();
        Assert.False(list.IntroPanel.activeSelf);
        UIProblemItem first = System.Array.Find(rows, r => r.ProblemID == 1);
        UIEventListener.Get(first.gameObject).onClick(first.gameObject);
        AppRun.Settle();
        Assert.Equal(S.Scene_TestIntro, Application.loadedLevelName);
        // Tapping the row of problem 1 opens the test intro with that id stored as the string "1".
        Assert.Equal("1", ParentTestManager.getInstance().currentTestId);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// OnClick is private, so it is called by reflection; if it were renamed, GetMethod would
    /// return null and Invoke would throw.
    /// </summary>
    static void Tap(UIStartTestItem item) { typeof(UIStartTestItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null); }

    [Fact]
    public void BabyInfoIsCheckedSavedAndShownOnTheVipPage()
    {
        AppRun.StartApp();
        Account.NewUser();
        foreach (System.Action<UIParentVipInfo> row in new System.Action<UIParentVipInfo>[] { v => v.SetBabyBorth(), v => v.SetBabySex(), v => v.SetBabyNickName() })
        {   // the birthday, sex and nickname rows each open the baby page
            AppRun.Load(S.Scene_VipInfo);
            // Reset to 0 before each row, so the type checked below is the one this row set.
            UIParentBabyInfro.type = 0;
            row(AppRun.Screen<UIParentVipInfo>());
            AppRun.Settle();
            Assert.Equal(S.Scene_ChildPage, Application.loadedLevelName);
            Assert.Equal(2, UIParentBabyInfro.type);
        }
        UIParentBabyInfro baby = AppRun.Screen<UIParentBabyInfro>();
        baby.ageInput.value = "20160101";
        baby.nameInput.value = "小明";
        // The checks run in order: sex first, then birthday format, then nickname length.
        Assert.Equal("请选择宝宝性别", Account.Do(baby.loginDown));
        baby.selectBoyButton.value = true;
        baby.ageInput.value = "2016-1-1";
        Assert.Equal("请输入宝宝生日，格式如20160101", Account.Do(baby.loginDown));
        baby.ageInput.value = "20160101";
        baby.nameInput.value = "a";
        Assert.Equal("用户昵称请保持2-20位，中文字符算2位", Account.Do(baby.loginDown));
        baby.nameInput.value = "小明";
        AppRun.ClearLog();
        // A valid save shows no tip, sends userInfoUpdate and returns to the VIP page with the
        // saved values; the boy button reads back as 王子.
        Assert.Null(Account.Do(baby.loginDown));
        Assert.Contains("user/userInfoUpdate -> 100000", AppRun.Log);
        Assert.Equal(S.Scene_VipInfo, Application.loadedLevelName);
        UIParentVipInfo vip = AppRun.Screen<UIParentVipInfo>();
        Assert.Equal("小明", vip.lb_BabyNickName.text);
        Assert.Equal("20160101", vip.lb_BabyBorth.text);
        Assert.Equal("王子", vip.lb_BabySex.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ParentIdentityAndNicknameAreCheckedSavedAndShown()
    {
        AppRun.StartApp();
        Account.NewUser();
        foreach (System.Action<UIParentVipInfo> row in new System.Action<UIParentVipInfo>[] { v => v.SetMyNickName(), v => v.SetMyIdentity() })
        {   // the nickname and identity rows each open the parent page
            AppRun.Load(S.Scene_VipInfo);
            row(AppRun.Screen<UIParentVipInfo>());
            AppRun.Settle();
            Assert.Equal(S.Scene_ParentPage, Application.loadedLevelName);
        }
        UIParentInforManage page = AppRun.Screen<UIParentInforManage>();
        page.nameInput.value = "小明妈妈";
        // The parent page checks the identity button before the nickname length.
        Assert.Equal("请选择性别", Account.Do(page.NextButton));
        page.motherButton.value = true;
        page.nameInput.value = "m";
        Assert.Equal("用户昵称请保持2-20位，中文字符算2位", Account.Do(page.NextButton));
        page.nameInput.value = "小明妈妈";
        Account.User.nickName = "";   // the VIP page must show what the backend sends back
        Assert.Null(Account.Do(page.NextButton));
        Assert.Equal(S.Scene_VipInfo, Application.loadedLevelName);
        UIParentVipInfo vip = AppRun.Screen<UIParentVipInfo>();
        Assert.Equal("妈妈", vip.lb_MyIdentity.text);
        Assert.Equal("小明妈妈", vip.lb_MyNickName.text);
        Assert.Empty(Engine.Exceptions);
    }
}

public class AccountInputRulesTests
{
    [Fact]
    public void PhonePasswordBirthdayAndNicknameChecks()
    {
        // Eleven digits beginning 13, 17 or 18 pass; 12 or 16 prefixes, wrong lengths, letters and
        // a leading space fail.
        foreach (string tel in new[] { "13912345678", "13412345678", "17012345678", "18812345678" }) Assert.True(CommonUtil.IsTelephone(tel), tel);
        foreach (string tel in new[] { "23912345678", "1391234567", "139123456789", "12012345678", "16612345678", "1391234567a", " 13912345678" }) Assert.False(CommonUtil.IsTelephone(tel), tel);

        // Six to twelve characters pass, all letters or all digits included; spaces, underscores
        // and Chinese characters fail.
        foreach (string pwd in new[] { "abc123", "ABCDEFghijkl", "123456" }) Assert.True(CommonUtil.IsPwdRight(pwd), pwd);
        foreach (string pwd in new[] { "abc12", "abcdefghijklm", "abc 123", "abc_123", "密码abcdef", "" }) Assert.False(CommonUtil.IsPwdRight(pwd), pwd);

        // A valid eight-digit date inside other text, as in "born 20160430.", still passes;
        // separators, month 13, April 31 and year 0000 fail.
        foreach (string day in new[] { "20160101", "20161231", "20160228", "born 20160430." }) Assert.True(CommonUtil.isStarderdAge(day), day);
        foreach (string day in new[] { "20160229", "20161301", "20160431", "2016-01-01", "00000101", "2016011" }) Assert.False(CommonUtil.isStarderdAge(day), day);

        // Chinese characters count two and others one, so "a明" is 1 + 2 = 3.
        Assert.Equal(0, CommonUtil.GetLength(""));
        Assert.Equal(2, CommonUtil.GetLength("ab"));
        Assert.Equal(4, CommonUtil.GetLength("小明"));
        Assert.Equal(3, CommonUtil.GetLength("a明"));
    }
}
