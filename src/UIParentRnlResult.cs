/*
 * Shows the score and comment held by ParentGameRnlManager, and marks the current method finished
 * as soon as the screen starts. On Next it calls popStillScene for the method detail scene and
 * then opens the scene returned by getTopScene.
 */
using UnityEngine;

public class UIParentRnlResult : MonoBehaviour {

    public UILabel lblScore;
    public UILabel lblContent;

    void Awake() {

    }

	// Use this for initialization
	void Start () {
        UIParentHeader.getInstance().setHeader(1, "你对孩子忍耐力有几分？", true, "关闭", UIParentHeader.getInstance().closeGame);
        // Completion is recorded and the game list requested again before the score is drawn.
        ParentMethodManager.getInstance().CurrentMethodIsFinish();
        UIParentFirstPageManage.isDoPlan = true;
        UIparentMoreCoursePage.isHaveDoPlan = true;
        NetTest.GetGameList();
        refreshUI();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void refreshUI() {
        //分数 
        lblScore.text = UIUtil.LabelTextBold("" + ParentGameRnlManager.getInstance().resultScore);
        //点评
        lblContent.text = UIUtil.LabelTextBold(ParentGameRnlManager.getInstance().resultContent);
    }

    public void btnNextDown() {
        ParentScenesManager.getInstance().popStillScene(ParentScenesManager.Scene_MethodDetail,false);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.getInstance().getTopScene());
    }
}
