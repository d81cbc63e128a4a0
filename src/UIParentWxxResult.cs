/*
 * Shows the Wxx result. The profile sprite and a right or wrong panel are set, and six answer
 * labels are shown, each with its explanation, all read from ParentUser and ParentGameWxxManager.
 * One speaker button plays a recording through the assigned AudioSource; the recording is picked
 * at random between the women's and men's path when the page starts. It is downloaded on the first
 * press and replayed from cache afterwards, with isPlaying blocking overlap until stopPlayAni
 * runs. The next button logs step 3 and requests new content, and the server's "108" reply opens
 * the learning scene.
 */
using UnityEngine;
using System.Collections;

public class UIParentWxxResult : MonoBehaviour {

    //头像
    public GameObject userProfileGo;
    //结果正确状态节点
    public GameObject rightResultGo;
    //结果错误状态节点
    public GameObject wrongResultGo;

    /**
     * Func:行为一
     */
    public UILabel lb_Behavor1;
    /**
     * Func:行为一解析
     */
    public UILabel lb_Behavor1Resolve;
    /**
     * Func:行为二
     */
    public UILabel lb_Behavor2;
    /**
     * Func:行为二解析
     */
    public UILabel lb_Behavor2Resolve;
    /**
     * Func:情绪一
     */
    public UILabel lb_Feel1;
    /**
     * Func:情绪一解析
     */
    public UILabel lb_Feel1Resolve;
    /**
     * Func:情绪二
     */
    public UILabel lb_Feel2;
    /**
     * Func:情绪解析
     */
    public UILabel lb_Feel2Resolve;
    /**
     * Func:影响一
     */
    public UILabel lb_Affect1;
    /**
     * Func:影响一解析
     */
    public UILabel lb_Affect1Resolve;
    /**
     * Func:影响二
     */
    public UILabel lb_Affect2;
    /**
     * Func:影响二解析
     */
    public UILabel lb_Affect2Resolve;
    /**
     * Func:加载音频的请求
     */
    private WWW  www;
    /**
     * Func:播放对象
     */
    public AudioSource audioSourse;
    /**
     * Func:播放音乐的地址
     */
    private  string path = string.Empty;
    /**
     * Func:是否正在播放
     */
    private bool isPlaying;
    /**
     * Func:音效的动画
     */
    public UISpriteAnimation soundAni;
    /**
     * Func:音频
     */
    private AudioClip audioClip;
    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(
            1,
            "我信息",
            true,
            "关闭",
            UIParentHeader.getInstance().closeGame
        );
        refreshUI();
        ParentEventManager.Instance.AddEvent("108", gameContentReturn);
        isPlaying = false;
        // The speaker animation is paused at start so it stays still until a press.
        soundAni.Pause();
        // System.Random without a seed uses a time-based seed, so the pick can differ between
        // visits.
        System.Random rand = new System.Random();
        int r = rand.Next(2);
        // rand.Next(2) returns 0 or 1, so each path is picked about half the time; the pick is
        // made once per page, so repeated presses replay the same recording.
        path = rand.Next(2) == 0 ? ParentGameWxxManager.getInstance().wxxResultWomenAudioPath : ParentGameWxxManager.getInstance().wxxResultManAudioPath;
    }

    private void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("108", gameContentReturn);
    }
    /**
     * Func:刷新UI
     */
    private void refreshUI()
    {
        // The profile sprite name is taken from the user's ProfileStr and must exist in the
        // sprite's atlas.
        userProfileGo.GetComponent<UISprite>().spriteName = 
            ParentUser.getInstance().ProfileStr;
        // Exactly one of the two result nodes is left active, chosen by isRight.
        if (ParentGameWxxManager.getInstance().isRight)
        {
            rightResultGo.SetActive(true);
            wrongResultGo.SetActive(false);
        }
        else
        {
            rightResultGo.SetActive(false);
            wrongResultGo.SetActive(true);
        }
        lb_Behavor1.text = ParentGameWxxManager.getInstance().wxxResultBehavior1;
        lb_Behavor1Resolve.text = ParentGameWxxManager.getInstance().wxxResultBehavior1Resolve;
        lb_Behavor2.text = ParentGameWxxManager.getInstance().wxxResultBehavior2;
        lb_Behavor2Resolve.text = ParentGameWxxManager.getInstance().wxxResultBehavior2Resolve;
        lb_Feel1.text = ParentGameWxxManager.getInstance().wxxResultFeel1;
        lb_Feel1Resolve.text = ParentGameWxxManager.getInstance().wxxResultFeel1Resolve;
        lb_Feel2.text = ParentGameWxxManager.getInstance().wxxResultFeel2;
        lb_Feel2Resolve.text = ParentGameWxxManager.getInstance().wxxResultFeel2Resolve;
        lb_Affect1.text = ParentGameWxxManager.getInstance().wxxResultAffect1;
        lb_Affect1Resolve.text = ParentGameWxxManager.getInstance().wxxResultAffect1Resolve;
        lb_Affect2.text = ParentGameWxxManager.getInstance().wxxResultAffect2;
        lb_Affect2Resolve.text = ParentGameWxxManager.getInstance().wxxResultAffect2Resolve;

    }
    /**
     * Func:下一步
     */
    public void nextDown()
    {
        //-------- 日志接口
        LogRecord.gameRecordLog_6(3, null);
        //进入下一模式
        GameNetService.game6Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
    }

	/**
	 * Func:获取下一轮数据
	 */
	private void gameContentReturn(string strEvent, string args)
	{
	    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWxxLearn);
	}
    /**
     * Func:加载音频
     */
    IEnumerator LoadAudio()
    {
        www = new WWW(path);
        yield return www;
        // A failed download caches no clip and frees playback, so the next press loads it again.
        if (!string.IsNullOrEmpty(www.error))
        {
            // Calling stopPlayAni on failure resets the speaker and clears isPlaying in one place.
            stopPlayAni();
            yield break;
        }
        // The clip is kept in audioClip, so later presses skip the download.
        audioClip = www.GetAudioClip(false, true, AudioType.MPEG);
        // The clip goes into the Inspector-assigned AudioSource, so Play restarts it from the
        // beginning.
        audioSourse.clip = audioClip;
        audioSourse.Play();
        soundAni.Play();
        // stopPlayAni is scheduled by name for when the clip's length in seconds has passed.
        Invoke("stopPlayAni", audioClip.length);
        print("音效时间:" + audioClip.length);

    }
    /**
     * Func:播放音效
     */
    public void playRightSoundDown()
    {
        // isPlaying blocks overlapping playback; it is cleared only by stopPlayAni once the clip's
        // length has passed or its download has failed.
        if (isPlaying)
        {
            return;
        }
        isPlaying = true;
        // Only the first press downloads; later presses replay the cached clip without a new
        // request.
        if (audioClip == null)
        {
            StartCoroutine(LoadAudio());
        }
        else
        {
            isPlaying = true;
            audioSourse.clip = audioClip;
            audioSourse.Play();
            soundAni.Play();
            Invoke("stopPlayAni", audioClip.length);
            print("音效时间:" + audioClip.length);
        }
    }



    /**
     * Func:关闭喇叭动画
     */
    private void stopPlayAni()
    {
        // The sprite is set back to the idle speaker image, because pausing leaves the last
        // animation frame showing.
        soundAni.Pause();
        soundAni.GetComponent<UISprite>().spriteName = "喇叭图标-1";
        isPlaying = false;
    }
}
