/*
 * Runs the hard-mode speaking screen: the user hears a reference recording, records an answer
 * while holding a button, and the recording is uploaded and then submitted to the game server.
 * uiStatus chooses the panel that refreshUI shows: 1 for a first recording, 2 for the result with
 * playback, and 3 for re-recording. Submission goes through three events in order. "110" fires
 * when recording stops and starts an upload outside panel 3. "111" returns the file URL and ID,
 * which are sent to the server, and "112" confirms that step and switches to panel 2. The static
 * isPlaying flag stops the two recordings from playing over each other.
 */
using UnityEngine;
using System.Collections;

public class UIParentGsblHard : MonoBehaviour {

    //0：新手模式对应选择页面  1：进阶模式发音页面  2：进阶模式第一次回答完问题页面  3：进阶模式第一次回答完问题后修改回答页面
    private int uiStatus = 1;

    public UILabel lblTitle;
    public GameObject goContentNew;
    public GameObject goContentResult;
    public GameObject goContentModify;

    public UIButton btnRecord;
    public UIButton btnModifyRecord;
    public GameObject goRecordStatus;
    public UILabel lblIndex;

    //正确的音频文件
    public AudioClip audioClip;
    /// <summary>
    /// URL of the reference audio, picked at random in Start from the male and female recordings.
    /// </summary>
    private string audioPath;
    private ParentGameGsblItemHard currentData;
    /// <summary>
    /// Static, so its value outlives this screen; Start resets it to false and stopPlayAni clears
    /// it after playback.
    /// </summary>
    public static bool isPlaying;

    //保存三个小箭头
    UISpriteAnimation soundAni;
    /// <summary>
    /// Arrow animations under the result panel: index 0 is animated for the reference audio and
    /// index 1 for the user's own recording.
    /// </summary>
    UISpriteAnimation[] anis;

    // Use this for initialization
    void Start() {

        UIParentHeader.getInstance().setHeader(1, "光说不练假把式", true, "关闭", UIParentHeader.getInstance().closeGame);

        currentData = ParentGameGsblManager.getInstance().currentItem as ParentGameGsblItemHard;

        isPlaying = false;

        //把小箭头放进数组里，有一个箭头在播放声音所以暂时全部关掉
        anis = goContentResult.GetComponentsInChildren<UISpriteAnimation>();
        // Every arrow starts paused; only the arrow for the audio being played is started later.
        foreach (UISpriteAnimation ani in anis) {
            ani.Pause();
        }

        //随机语音类型
        System.Random random = new System.Random();
        // Next(2) returns 0 or 1, so each voice has an even chance on each visit.
        audioPath = random.Next(2) == 0 ? currentData.maleRecordUrl : currentData.femaleRecordUrl;

        //修改本地状态
        if (currentData.userRecordUrl == string.Empty) {
            // No recording has been stored for this item yet, so the screen opens on the record
            // panel.
            uiStatus = 1;
        } else {
            // A recording already exists, so the screen opens on the result panel.
            uiStatus = 2;
        }
        refreshUI();

        //事件回调
        ParentEventManager.Instance.AddEvent("110", game7YunwaRecordStopReturn);
        // These handlers are registered after the first refresh, and OnDestroy removes all three.
        ParentEventManager.Instance.AddEvent("111", game7YunwaRecordUploadReturn);
        ParentEventManager.Instance.AddEvent("112", game7RecordUploadReturn);
    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("110", game7YunwaRecordStopReturn);
        ParentEventManager.Instance.RemoveEvent("111", game7YunwaRecordUploadReturn);
        ParentEventManager.Instance.RemoveEvent("112", game7RecordUploadReturn);
    }

    private void refreshUI() {

        lblTitle.text = currentData.des;

        // All panels are hidden first, so only the panel for the current status stays visible.
        goContentNew.SetActive(false);
        goContentResult.SetActive(false);
        goContentModify.SetActive(false);

        switch (uiStatus) {
            case 1:
                //进阶模式发音界面
                goContentNew.SetActive(true);
                // Assigning onPress replaces any earlier handler, so repeated refreshes leave a
                // single handler on the button.
                UIEventListener.Get(btnRecord.gameObject).onPress = RecordPressed;
                break;
            case 2:
                goContentResult.SetActive(true);
                break;

            case 3:
                goContentModify.SetActive(true);
                UIEventListener.Get(btnModifyRecord.gameObject).onPress = RecordPressed;
                break;

        }

        lblIndex.text = UIUtil.LabelTextBold("" + (currentData.index + 1));
    }

    private void RecordPressed(GameObject button, bool state) {

        print("......RecordPressed......." + state);

        // state is true on press and false on release, so recording lasts only while the button is
        // held.
        if (state) {
            //开始录音
            string str = ParentUser.getInstance().userID + "_GAME7_USERRECORD_" + currentData.id;
            Yunwa.getInstance().record(str, str);
            goRecordStatus.SetActive(true);

        } else {
            //停止录音
            Yunwa.getInstance().stopRecord();
            // Releasing the button stops recording; the upload follows from event "110".
            goRecordStatus.SetActive(false);
        }
    }

    public void PlayUserRecord() {
        // Returns while either recording is playing, because both share isPlaying.
        if (isPlaying) {
            return;
        }
        print("...PlayUserRecord...");
        //播放我的录音
        //录音的小箭头
        soundAni = anis[1];
        isPlaying = true;
        soundAni.Play();
        // Log code 3 marks playback of the user's own recording; 2 marks the reference audio and 1
        // marks an upload.
        Yunwa.getInstance().PlayRecordUrl(currentData.userRecordUrl, soundAni);
        //记录log
        LogRecord.gameRecordLog_7_hard(currentData.id, 3);

    }

    public void PlayRightRecord() {

        if (isPlaying) {
            //当前正在播放
            return;
        }

        //播放正确的录音
        soundAni = anis[0];
        isPlaying = true;
        // The clip is downloaded once and kept in audioClip, so later taps play it directly.
        if (audioClip == null) {
            StartCoroutine(LoadAudio());
        } else {
            // The arrow is paused again after the clip's length in seconds, which also frees
            // isPlaying.
            AudioSource.PlayClipAtPoint(audioClip, transform.localPosition);
            soundAni.Play();
            Invoke("stopPlayAni", audioClip.length);
        }
        //记录log
        LogRecord.gameRecordLog_7_hard(currentData.id, 2);
    }

    IEnumerator LoadAudio() {

        WWW www = new WWW(audioPath);
        // Waits here until the download finishes or fails.
        yield return www;

        // A failed download caches no clip and frees playback, so the next tap loads it again.
        if (!string.IsNullOrEmpty(www.error)) {
            stopPlayAni();
            yield break;
        }

        // Decoded as MPEG and streamed; storing it in the field lets later taps skip the download.
        audioClip = www.GetAudioClip(false, true, AudioType.MPEG);
        AudioSource.PlayClipAtPoint(audioClip, transform.localPosition);

        soundAni.Play();
        Invoke("stopPlayAni", audioClip.length);
    }

    private void stopPlayAni() {
        soundAni.Pause();
        isPlaying = false;
        // Puts a fixed image on the arrow so it does not stay on the frame where the pause stopped
        // it.
        soundAni.GetComponent<UISprite>().spriteName = "喇叭图标-1";
    }

    public void ModifyCancelDown() {
        // Cancel returns to the result panel without uploading.
        uiStatus = 2;
        refreshUI();
    }

    public void ModifiySubmitDown() {
        // A re-recording is uploaded here because the stop event skips the upload while uiStatus
        // is 3.
        Yunwa.getInstance().upload();

        //记录log
        LogRecord.gameRecordLog_7_hard(currentData.id, 1);
    }

    public void ModefyDown() {
        // Panel 3 connects btnModifyRecord to RecordPressed.
        uiStatus = 3;
        refreshUI();
    }

    public void MoreCaseDown() {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblList);
    }

    private void game7YunwaRecordStopReturn(string strEvent, string args) {
        print("___game7YunwaRecordStopReturn");

        //区分修改录音文件的方法与新的录音文件进行提交的方式
        if (uiStatus != 3) {
            // The upload happens here only outside panel 3; there the user confirms through
            // ModifiySubmitDown.
            Yunwa.getInstance().upload();

            //记录log
            LogRecord.gameRecordLog_7_hard(currentData.id, 1);
        }
    }

    //上传录音文件到云娃服务器之后返回url和fileId 调接口将录音文件提交到服务器；
    private void game7YunwaRecordUploadReturn(string strEvent, string args) {
        print("___game7YunwaRecordUploadReturn");
        // The item keeps the new URL so that PlayUserRecord plays the latest answer.
        currentData.userRecordUrl = Yunwa.getInstance().currentFileUrl;

        GameNetService.game7RecordUpload(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id,
                                      currentData.id,
                                      Yunwa.getInstance().currentFileUrl,
                                      Yunwa.getInstance().currentFileID);
    }

    //录音文件提交到服务器返回 ui跳转到第二个页面，显示场景完成情况
    private void game7RecordUploadReturn(string strEvent, string args) {
        print("___game7RecordUploadReturn");
        // After the server accepts the recording, the method is marked finished, the shared page
        // flags are set and the game list is requested again before the result panel is drawn.
        uiStatus = 2;
        ParentMethodManager.getInstance().CurrentMethodIsFinish();
        UIParentFirstPageManage.isDoPlan = true;
        UIparentMoreCoursePage.isHaveDoPlan = true;
        NetTest.GetGameList();
        refreshUI();
    }

}
