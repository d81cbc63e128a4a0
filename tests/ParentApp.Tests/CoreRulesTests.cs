/*
 * Checks the app's core rules in isolation: the order in which ParentEventManager runs handlers
 * and how it treats handlers added or removed during a send, the stack rules of
 * ParentScenesManager, and two layout rules on the test page and the confirm popup. The first two
 * classes build fresh manager instances and read their results directly, with no running app. The
 * third class boots the app through AppRun, feeds ParentTestManager a test built from JSON in the
 * test, and drives the real test page. It restarts the app at the end, because the built test
 * stays in the app's singletons otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class EventManagerRulesTests
{
    [Fact]
    public void HandlersRunInOrderAddedAndRemovedOnesStop()
    {
        ParentEventManager events = new ParentEventManager();
        List<string> calls = new List<string>();
        // The first handler records the event name as well as the args, so the assertion also
        // shows that the name sent is the one passed to the callback.
        ParentEventManager.EventCallback first = (name, args) => calls.Add("first:" + name + ":" + args);
        ParentEventManager.EventCallback second = (name, args) => calls.Add("second:" + args);
        events.AddEvent("15", first);
        events.AddEvent("15", second);
        // A handler on a different name checks that a send reaches only the handlers registered
        // for that exact name: "other" never appears in the result.
        events.AddEvent("16", (name, args) => calls.Add("other"));

        events.SendEvent("15", "a");
        // After this removal the "b" send reaches only the second handler, which is why the
        // expected list holds "second:b" and no "first:15:b".
        events.RemoveEvent("15", first);
        events.SendEvent("15", "b");
        // A name with no handlers and a null args value must neither throw nor record anything.
        events.SendEvent("no-listener", null);

        Assert.Equal(new[] { "first:15:a", "second:a", "second:b" }, calls);
    }

    [Fact]
    public void HandlerMayRemoveAndAddHandlersDuringASend()
    {
        ParentEventManager events = new ParentEventManager();
        List<string> calls = new List<string>();
        ParentEventManager.EventCallback later = (name, args) => calls.Add("later");
        ParentEventManager.EventCallback added = (name, args) => calls.Add("added");
        // Declared as null first so the lambda below can name itself when it removes itself.
        ParentEventManager.EventCallback self = null;
        self = (name, args) =>
        {
            calls.Add("self");
            // During the first send, self removes itself and the handler queued after it, then
            // adds a new one.
            events.RemoveEvent("3", self);
            events.RemoveEvent("3", later);
            events.AddEvent("3", added);
        };
        events.AddEvent("3", self);
        events.AddEvent("3", later);

        events.SendEvent("3", null);
        // Only "self" ran: the removed handler was skipped even though it was queued in this send,
        // and the handler added mid-send waits for the next send.
        Assert.Equal(new[] { "self" }, calls);
        // On the second send self is gone and only the handler added during the first send runs.
        events.SendEvent("3", null);
        Assert.Equal(new[] { "self", "added" }, calls);
    }
}

public class SceneStackRulesTests
{
    [Fact]
    public void TopScenesClearTheStackAndPopReturnsTheOneBelow()
    {
        ParentScenesManager scenes = new ParentScenesManager();
        // A new manager already reports Scene_FirstPage as the top, and popping it still yields
        // Scene_FirstPage as a fallback.
        Assert.Equal(ParentScenesManager.Scene_FirstPage, scenes.getTopScene());
        Assert.Equal(ParentScenesManager.Scene_FirstPage, scenes.popScene());

        scenes.pushScene(ParentScenesManager.Scene_Login);
        scenes.pushScene(ParentScenesManager.Scene_Method);
        // Pushing Scene_Method after Scene_Login leaves a single entry, so pushing this scene
        // clears what lay below it.
        Assert.Single(scenes.scenesStack);
        scenes.pushScene(ParentScenesManager.Scene_MethodDetail);
        scenes.pushScene(ParentScenesManager.Scene_GameFmlx);

        Assert.Equal(ParentScenesManager.Scene_GameFmlx, scenes.getTopScene());
        // popScene removes the top scene and returns the scene that is now on top, not the one
        // removed.
        Assert.Equal(ParentScenesManager.Scene_MethodDetail, scenes.popScene());
        Assert.Single(scenes.scenesStack);
        // Popping that last entry gives Scene_FirstPage again, the same fallback as on a new
        // manager.
        Assert.Equal(ParentScenesManager.Scene_FirstPage, scenes.popScene());
    }

    [Fact]
    public void PopStillSceneAndKeySceneCutTheStack()
    {
        ParentScenesManager scenes = new ParentScenesManager();
        scenes.pushScene(ParentScenesManager.Scene_My);
        scenes.pushScene(ParentScenesManager.Scene_Plan);
        scenes.pushScene(ParentScenesManager.Scene_MethodDetail);
        scenes.pushScene(ParentScenesManager.Scene_GameFmlx);

        // With false, the stack is cut down to Plan and Plan stays on top.
        scenes.popStillScene(ParentScenesManager.Scene_Plan, false);
        Assert.Equal(ParentScenesManager.Scene_Plan, scenes.getTopScene());
        // With the default argument Plan itself is popped as well, leaving My on top.
        scenes.popStillScene(ParentScenesManager.Scene_Plan);
        Assert.Equal(ParentScenesManager.Scene_My, scenes.getTopScene());

        scenes.pushScene(ParentScenesManager.Scene_Plan);
        scenes.pushScene(ParentScenesManager.Scene_MethodDetail);
        // Plan is marked as the key scene while MethodDetail sits above it.
        scenes.setKeyScene(ParentScenesManager.Scene_Plan);
        Assert.True(scenes.hasKeyScene());
        // Going back to the key scene drops it and everything above it, leaving My on top, and
        // clears the mark.
        scenes.backToKeyScene();
        Assert.Equal(ParentScenesManager.Scene_My, scenes.getTopScene());
        Assert.False(scenes.hasKeyScene());
        // With no key scene marked, going back empties the stack entirely.
        scenes.backToKeyScene();
        Assert.Empty(scenes.scenesStack);
    }
}

public class PopupAndTestPageRulesTests
{
    /// <summary>
    /// Calls the NGUI click handler directly instead of simulating a touch, then lets the app
    /// settle before the next assertion.
    /// </summary>
    static void Tap(GameObject go) { UIEventListener.Get(go).onClick(go); AppRun.Settle(); }

    /// <summary>A question of six answers grows the test page, which each way to another question undoes; a button tip shown again keeps its size.</summary>
    [Fact]
    public void TallQuestionLayoutIsUndoneAndARepeatedButtonTipKeepsItsSize()
    {
        AppRun.StartApp(true);
        ParentTestManager tm = ParentTestManager.getInstance();
        // One test with id "7" whose first-do order is "1,2", so both questions are asked in sort
        // order.
        tm.initTestTitleFormJson(JsonMapper.ToObject("[{\"classifyId\":\"7\",\"classifyName\":\"n\",\"description\":\"d\",\"type\":\"1001\",\"pic\":null,\"logo\":null,\"firstDoQuestionSort\":\"1,2\",\"isTest\":\"0\"}]"));
        tm.currentTestId = "7";
        // Builds two questions: q0 with sort 1 and six answers, and q1 with sort 2 and two
        // answers, whose answer ids run from 1 to that count.
        tm.initTestDetailFormJson(JsonMapper.ToObject("[" + string.Join(",", new[] { 6, 2 }.Select((n, q) => "{\"id\":\"q" + q + "\",\"question\":\"Q\",\"sort\":\"" + (q + 1) + "\",\"answerList\":["
            + string.Join(",", Enumerable.Range(1, n).Select(a => "{\"answerId\":\"" + a + "\",\"answer\":\"a\"}")) + "]}")) + "]"));
        tm.initTest();
        AppRun.Load(ParentScenesManager.Scene_Test);
        UIParentTest test = AppRun.Screen<UIParentTest>();
        UITexture bg = test.goContent.GetComponent<UITexture>();
        // The background's height and y are recorded while the six-answer question shows, as the
        // baseline for the later checks.
        int tall = bg.height;
        float tallY = bg.transform.localPosition.y;
        Tap(test.answerList.GetComponentsInChildren<UIParentTestAnswerItem>()[0].gameObject);   // on to the two answers
        // On the two-answer question the background is exactly 173 shorter than on the six-answer
        // one.
        Assert.Equal(tall - 173, bg.height);
        test.preDown();
        test.redoDown();   // the six answers again, then start again
        // After going back to the six answers and then starting again, both height and y must
        // equal the baseline, so neither path applies the growth a second time.
        Assert.Equal(new object[] { tall, tallY }, new object[] { bg.height, bg.transform.localPosition.y });

        GameObject tip = UIParentComfirm.instance.tipsWithBtnGo;
        UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", null);
        // The panel height after the first show is the value a repeated show must match.
        int height = tip.transform.Find("panel").GetComponent<UISprite>().height;
        Tap(tip.transform.Find("lb_OK").gameObject);
        UIParentComfirm.instance.ShowTipsBtn("您尚未登录，请登录", null);
        // Showing the same tip a second time must not change the panel height.
        Assert.Equal(height, tip.transform.Find("panel").GetComponent<UISprite>().height);
        AppRun.StartApp(true);   // the made-up test leaves the app's singletons
    }
}
