/*
 * Shows the Wxx intro. The next button logs step 1 and asks the server for game six content, and
 * the "1007" reply moves to the Wxx choice scene. The listener lives from Start until OnDestroy.
 */
using UnityEngine;

public class UIParentWxxIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    UIParentHeader.getInstance().setHeader(
	        1,
	        "我信息",
	        true,
	        "关闭",
	        UIParentHeader.getInstance().closeGame
	    );
        ParentEventManager.Instance.AddEvent("1007", GameSixContentReturn);
	}

    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("1007", GameSixContentReturn);
    }

    /**
     * Func:返回获取我信息数据
     */
    private void GameSixContentReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWxx);
    }

    public void NextBtnDown()
    {
        //-------- 日志接口
        LogRecord.gameRecordLog_6(1, null);
        // The scene changes only once "1007" arrives, not on the button press itself.
        GameNetService.GetGameSixContent(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
    }
}
