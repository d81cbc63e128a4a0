/*
 * Shows the six Wxx learning items from ParentGameWxxManager.learnItemList, each with a play
 * button. A press plays that item's audio: the first time it is downloaded with WWW, and the clip
 * is cached while the same button keeps being pressed. A speaker animation runs for the clip's
 * length, and isPlaying blocks new presses until it stops. Opening the page also marks the current
 * method finished and sets the first-page and course-page plan flags.
 */
using UnityEngine;
using System.Collections;

public class UIParentWxxLearn : MonoBehaviour {

    private UISpriteAnimation soundAni;//喇叭动画

    private WWW www;

    private string audioPath;

    private AudioClip audioClip;

    private GameObject preBtn;

    /**
     * Func:是否正在播放
     */
    private bool isPlaying;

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
        isPlaying = false;
        //暂停所有动画
        GameObject[] aniGoList = GameObject.FindGameObjectsWithTag("ANIMATION");
        foreach (GameObject aniGo in aniGoList)
        {
            aniGo.GetComponent<UISpriteAnimation>().Pause();
        }

        //刷新UI
        freshUI();
        // The method is marked finished when this page opens, before nextDown is pressed.
        ParentMethodManager.getInstance().CurrentMethodIsFinish();
        UIParentFirstPageManage.isDoPlan = true;
        UIparentMoreCoursePage.isHaveDoPlan = true;

        NetTest.GetGameList();
    }

    /**
     * Func:刷新学习模块数据
     */
    private void freshUI()
    {
        // Items are keyed by the strings "1" to "6"; the matching "Label_content_i" and
        // "Button_play_i" objects must be active, since GameObject.Find does not return inactive
        // ones.
        for (int i = 1; i <= 6; i++)
        {

            GameObject gameObject = GameObject.Find("Label_content_" + i);
            gameObject.GetComponent<UILabel>().text =
                UIUtil.LabelTextBold(ParentGameWxxManager.getInstance().learnItemList.getValue(i + "").content);

            GameObject gameObjectbtn = GameObject.Find("Button_play_" + i);
            // Assigning onClick replaces any handler the button had before.
            UIEventListener.Get(gameObjectbtn).onClick = playClick;
        }

    }

    private void playClick(GameObject button)
    {
        // Pressing a different button drops the cached clip so that button's audio is fetched;
        // pressing the same button again reuses the clip.
        if (preBtn == null)
        {
            preBtn = button;
        }
        else if (preBtn != button)
        {
            preBtn = button;
            audioClip = null;
        }
        if (isPlaying)
        {
            return;
        }
        Debug.Log("GameObject " + button.name);
        // The item number is the third underscore-separated part of the button name, so
        // "Button_play_4" gives 4.
        int indexBtn = int.Parse(button.name.Split('_')[2]);
        isPlaying = true;
        if (audioClip == null)
        {
            audioPath = ParentGameWxxManager.getInstance().learnItemList.getValue(indexBtn + "").audioURL;
            // The coroutine plays the clip itself once the download completes.
            StartCoroutine(LoadAudio(button.transform));
        }
        else
        {
            // PlayClipAtPoint plays a one-shot clip at the given point; this object's local
            // position is passed as that point.
            AudioSource.PlayClipAtPoint(audioClip, transform.localPosition);
            soundAni = button.transform.FindChild("ani_sound").gameObject.GetComponent<UISpriteAnimation>();
            // stopPlayAni runs by name after the clip's length in seconds and clears isPlaying.
            Invoke("stopPlayAni", audioClip.length);
            soundAni.Play();
        }

    }

    /**
     * Func:加载音频
     * url:完整链接
     */
    IEnumerator LoadAudio(Transform transform)
    {
        www = new WWW(audioPath);
        yield return www;
        // A failed download caches no clip and frees playback, so the next press loads it again.
        if (!string.IsNullOrEmpty(www.error))
        {
            isPlaying = false;
            yield break;
        }
        // The arguments ask for a non-3D, streamed clip decoded as MPEG audio.
        audioClip = www.GetAudioClip(false, true, AudioType.MPEG);
        // The cached clip belongs to the button it was loaded for, even if another was pressed meanwhile.
        preBtn = transform.gameObject;
        AudioSource.PlayClipAtPoint(audioClip, this.transform.localPosition);
        soundAni = transform.FindChild("ani_sound").gameObject.GetComponent<UISpriteAnimation>();
        Invoke("stopPlayAni", audioClip.length);
        soundAni.Play();
    }

    /**
     * Func:关闭喇叭动画
     */
    private void stopPlayAni()
    {
        soundAni.Pause();
        // The speaker is reset to its idle sprite, because pausing leaves it on whatever frame was
        // showing.
        soundAni.GetComponent<UISprite>().spriteName = "喇叭图标-1";
        isPlaying = false;
    }

    /**
     * Func:进入下一模式
     */
    public void nextDown()
    {
      ParentGameManager.getInstance().startNextGameInMethod();
    }
}
