/*
 * Shows the result screen of the emotion-word game, with the score and result text read from the
 * ParentGameXnalManager singleton. In PageMode 1, Start marks the current method finished, sets
 * the plan flags and draws the screen at once. In any other mode it loads the data first: the
 * "204" handler requests the content, and the "203" handler parses the progress and redraws. Both
 * handlers are added in Start and removed in OnDestroy. The buttons use the difficulty: at 1 the
 * game is replayed at the next level, and after that the detail page is shown.
 */
using UnityEngine;

public class UIParentXnalResult : MonoBehaviour 
{

	///正式页面的点击状态=1 被中心页面（选择 选词 词语详情）的点击状态=2 暂时共享这个变量
	public static int PageMode = 1;

	public UILabel lblContent;
	public UILabel lblScore;
	public UIButton btnNext;
	public UIButton btnDetail;

	void Awake()
	{

	}
	// Use this for initialization
	void Start () 
	{
		UIParentHeader.getInstance().setHeader(1,"喜怒哀乐知多少？",true,"关闭",UIParentHeader.getInstance().closeGame);

		// Handlers are added and removed with the same method groups, so OnDestroy can detach
		// exactly what Start attached.
		ParentEventManager.Instance.AddEvent("203", gameContentReturn);
		ParentEventManager.Instance.AddEvent("204",gameWordListReturn);

		if(PageMode == 1)
		{
			ParentMethodManager.getInstance().CurrentMethodIsFinish();
			UIParentFirstPageManage.isDoPlan = true;
			UIparentMoreCoursePage.isHaveDoPlan = true;
			refreshUI();
		}
		else
		{
			// A loaded word array sends "204" at once, and that handler requests the content
			// directly.
			if(ParentGameXnalManager.EMOTION_WORDS == null || ParentGameXnalManager.EMOTION_WORDS.Length == 0)
			{
				// With no words loaded yet, the word list is requested for the current game id,
				// and the content request waits for "204".
				GameNetService.game3WordList(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
			}
			else
			{
				ParentEventManager.Instance.SendEvent("204",null);
			}
		}

		NetTest.GetGameList();
	}
	void OnDestroy()
	{
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("203", gameContentReturn);
		ParentEventManager.Instance.RemoveEvent("204",gameWordListReturn);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void refreshUI()
	{
		// Concatenating with an empty string turns the numeric score into label text.
		lblScore.text = UIUtil.LabelTextBold("" +ParentGameXnalManager.getInstance().resultScore);
		lblContent.text = UIUtil.LabelTextBold(ParentGameXnalManager.getInstance().resultContent);

		// At difficulty 1 only Next is shown, to go on to the harder round. At any other value
		// only Detail is shown.
		if(ParentGameXnalManager.getInstance().difficulty == 1)
		{
			btnNext.gameObject.SetActive(true);
			btnDetail.gameObject.SetActive(false);
		}
		else
		{
			btnNext.gameObject.SetActive(false);
			btnDetail.gameObject.SetActive(true);
		}
	}
	public void btnNextDown()
	{
		if(ParentGameXnalManager.getInstance().difficulty == 1)
		{

			// Raising difficulty from 1 to 2 and reloading the game scene replays the same game at
			// the harder level.
			ParentGameXnalManager.getInstance().difficulty ++;	
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnal);
		}
		else
		{	
			// Past the first level, control goes to the next day-progress step if one is running,
			// otherwise to the next game in the method.
			if(ParentDayProgressManager.getInstance().isInDayProgress)
			{
				ParentDayProgressManager.getInstance().nextProgress();
			}
			else
			{
				ParentGameManager.getInstance().startNextGameInMethod();
			}
		}
	}
	public void btnDetailDown()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnalResultDetail);
	}


	void gameContentReturn(string strEvent,string args)
	{
		// progressStr has to be parsed into the manager before refreshUI reads resultScore and
		// resultContent.
		ParentGameXnalManager.getInstance().initProgressFromStr();
		refreshUI();
	}
	void gameWordListReturn(string strEvent,string args)
	{
		// The content request sends the current progressStr along with the game id.
		GameNetService.game3Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id,ParentGameXnalManager.getInstance().progressStr);
	}
}
