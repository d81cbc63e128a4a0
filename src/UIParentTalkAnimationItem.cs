/*
 * Plays one talk item's sprite animation (main character, supporting character or narrator) and
 * pauses it after a given delay. SetContent stores the item, delay and type, then calls
 * SetAnimaition. Type "1" compares the item's role with the current node's role in the talk tree
 * held by ParentTalkManage to choose main or supporting. Type "2" is narration, and any other
 * value shows nothing. BtnShowNow moves on by event and hides the item.
 */
using UnityEngine;

public class UIParentTalkAnimationItem : MonoBehaviour
{

    private Talk.ParentTalkItemSpeak itemSpeak;
    public GameObject zhuJueAni;
    public GameObject peiJueAni;
    public UISprite spr_ZhuJueAni;
    public UISprite spr_PeiJueAni;
    public GameObject pangBaiAni;
    public UISprite spr_PangBaiAni;
    public UISprite spr_ZhuJueProfile;
    public UISprite spr_PeiJueProfile;

    float waitTime = 0;

    /// <summary>
    /// Treated as narration until SetContent replaces it.
    /// </summary>
    private string talkType = "2";


    // Use this for initialization
    void Start()
    {

    }

    public void SetContent(Talk.ParentTalkItemSpeak itemSpeak, float waitTime, string talkType)
    {
        this.waitTime = waitTime;
        this.itemSpeak = itemSpeak;
        this.talkType = talkType;
        SetAnimaition();
    }

    private void SetAnimaition()
    {
        switch (talkType)
        {
            case "1":
                

                // A role equal to the current tree node's role counts as the main character, and
                // any other role counts as the supporting one.
                if (itemSpeak.role == Talk.ParentTalkManage.GetInstance().talkTree.currentNode.role)
                {
                    zhuJueAni.SetActive(true);
                    peiJueAni.SetActive(false);
                    pangBaiAni.SetActive(false);

                    spr_ZhuJueProfile.spriteName = itemSpeak.role + "_" + itemSpeak.talkContent.expression;

                    // Each branch activates only its own animation object, plays the sprite
                    // animation, and schedules the matching pause after waitTime.
                    spr_ZhuJueAni.GetComponent<UISpriteAnimation>().Play();
                    //播放主角动画

                    Invoke("StopZhuJueAni", waitTime);
                }
                else
                {
                    zhuJueAni.SetActive(false);
                    peiJueAni.SetActive(true);
                    pangBaiAni.SetActive(false);

                    spr_PeiJueProfile.spriteName = itemSpeak.role + "_" + itemSpeak.talkContent.expression;
                    spr_PeiJueAni.GetComponent<UISpriteAnimation>().Play();
                    Invoke("StopPeiJueAni", waitTime);
                }
                break;

            case "2":
                //旁白
                zhuJueAni.SetActive(false);
                peiJueAni.SetActive(false);
                pangBaiAni.SetActive(true);
                spr_PangBaiAni.GetComponent<UISpriteAnimation>().Play();
                Invoke("StopPangBaiAni", waitTime);
                break;
            // Unknown types leave every animation object in its current state.
            default:
                break;
        }
    }

    private void StopZhuJueAni()
    {
        // Pause keeps the animation on its current frame instead of resetting it.
        spr_ZhuJueAni.GetComponent<UISpriteAnimation>().Pause();
    }

    private void StopPeiJueAni()
    {
        spr_PeiJueAni.GetComponent<UISpriteAnimation>().Pause();
    }

    private void StopPangBaiAni()
    {
        spr_PangBaiAni.GetComponent<UISpriteAnimation>().Pause();
    }

    public void BtnShowNow()
    {
        // An event is sent only if another content follows the current index. For example, with 5
        // contents, talkIndex 3 gives 4 < 5 and the event is sent, while talkIndex 4 only logs an
        // error.
        if (UIParentTalkNew.talkIndex + 1 < Talk.ParentTalkManage.GetInstance().talkTree.currentNode.contentList.Count)
        {
            ParentEventManager.Instance.SendEvent("2013", null);
        }
        else
        {
            Debug.LogError("已经是最后一段对话");
        }
        // The item hides itself in both branches.
        this.gameObject.SetActive(false);
    }
}
