using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The stand-in backend's replies, read by src/'s own NetTest and GameNetService handlers.</summary>
public class ServerReplyTests
{
    static List<string> Listen(params string[] events)
    {
        List<string> heard = new List<string>();
        // Each handler appends "name:args", so the assertions can tell which event fired by its
        // prefix and in what order.
        foreach (string e in events) ParentEventManager.Instance.AddEvent(e, (name, args) => heard.Add(name + ":" + args));
        return heard;
    }

    [Fact]
    public void LoginRepliesReachTheirEvents()
    {
        AppRun.StartApp();
        string tel = AppRun.NewUser();
        List<string> heard = Listen("501", "10001");

        NetTest.userLogin(tel, "abc999");
        AppRun.Settle();
        // A new phone number with 139 replaced by 137 stands apart from the registered user; the
        // first reply should reach 501 and this one 10001.
        NetTest.userLogin(AppRun.NewPhone().Replace("139", "137"), "abc123");
        AppRun.Settle();

        Assert.Equal(2, heard.Count);
        Assert.StartsWith("501:", heard[0]);
        Assert.StartsWith("10001:", heard[1]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GameResultIsComputedFromTheChoices()
    {
        AppRun.StartApp();
        List<string> heard = Listen("101");
        ParentGameManager.getInstance().gameSerialid = "1";

        GameNetService.game1Result("1", "1:1|2:1|3:1|4:1");
        AppRun.Settle();
        // The all-1 star count and type are kept here because the all-2 reply overwrites the same
        // manager fields.
        int allYes = ParentGameFmlxManager.getInstance().resultStar;
        string allYesType = ParentGameFmlxManager.getInstance().resultType;
        GameNetService.game1Result("1", "1:2|2:2|3:2|4:2");
        AppRun.Settle();

        Assert.Equal(2, heard.Count);
        Assert.Equal("1:2|2:2|3:2|4:2", ParentGameFmlxManager.getInstance().progressStr);
        Assert.True(allYes > ParentGameFmlxManager.getInstance().resultStar);
        Assert.NotEqual(allYesType, ParentGameFmlxManager.getInstance().resultType);
        Assert.Empty(Engine.Exceptions);
    }
}
