using UnityEngine;

/// <summary>
/// Shows the game's result as a type sprite, a text and a star count, all read from
/// ParentGameFmlxManager. Awake rebuilds the progress data from the manager's progress string
/// before Start runs. PageMode chooses the path: in mode 2 the page asks the server for content and
/// draws only when event "201" returns. In any other mode it draws at once and marks the current
/// method as finished, which also sets the first-page and more-course flags.
/// </summary>
public class UIParentFmlxResult : MonoBehaviour
{
    /// <summary>
    /// Static so the previous scene can set it before this one loads; UIParentFmlx sets it to 1.
    /// </summary>
    public static int PageMode = 1;

    public UISprite sptType;
    public GameObject degreeGo;
    public UILabel lblContent;

    public GameObject goDetail;
    // Use this for initialization
    void Awake()
    {
        ParentGameFmlxManager.getInstance().initProgressFromStr();
    }

    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "你是这样的父母吗？", true, "关闭", UIParentHeader.getInstance().closeGame);

        if (PageMode == 2)
        {
            GameNetService.game1Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, ParentGameFmlxManager.getInstance().progressStr);
        }
        else
        {
            refreshUI();
            ParentMethodManager.getInstance().CurrentMethodIsFinish();
            UIParentFirstPageManage.isDoPlan = true;
            UIparentMoreCoursePage.isHaveDoPlan = true;
        }
        ParentEventManager.Instance.AddEvent("201", gameContentReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("201", gameContentReturn);
    }

    private void refreshUI()
    {
        sptType.spriteName = ParentGameFmlxManager.getInstance().resultType;
        sptType.MakePixelPerfect();
        lblContent.text = UIUtil.LabelTextBold(ParentGameFmlxManager.getInstance().resultContent);
        goDetail.SetActive(false);
        this.setDegree(ParentGameFmlxManager.getInstance().resultStar);
    }

    public void btnDetailDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlxResultDetail);
    }

    public void btnNextDown()
    {
        if (ParentDayProgressManager.getInstance().isInDayProgress)
        {
            ParentDayProgressManager.getInstance().nextProgress();
        }
        else
        {
            ParentGameManager.getInstance().startNextGameInMethod();
        }
    }

    public void btnDetailReturn()
    {

    }

    /// <summary>
    /// Turns on the first `degree` sprites found under degreeGo and turns off the rest. For
    /// example, degree 3 with five sprites shows three. A degree of 0 or less hides them all.
    /// </summary>
    public void setDegree(int degree)
    {
        UISprite[] sptlist = degreeGo.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sptlist.Length; i++)
        {
            UISprite spt = sptlist[i];
            if (i < degree)
            {
                spt.gameObject.SetActive(true);
            }
            else
            {
                spt.gameObject.SetActive(false);
            }
        }
    }

    void gameContentReturn(string strEvent, string args)
    {
        refreshUI();
    }

}
