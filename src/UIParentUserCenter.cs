/*
 * Shows the user's profile figures and the task cards for the selected tab. Start requests user
 * info and tasks and draws at once from cached data. It redraws when events "3" and "12" arrive,
 * and a tab click also redraws. Each redraw destroys existing task rows and rebuilds them from the
 * to-do list on tab 0, or the finished list otherwise.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIParentUserCenter:MonoBehaviour
{
	public UILabel lblUserName;
	public UIValueStar starSatisfaction;
	public UILabel lblAllScore;
	public UILabel lblInsistValue;
	public GameObject taskItemContainer;
	public GameObject taskItemPrefab;
	public UIPanel taskConfirmPanel;
	public UILabel lblLevel;

	public GameObject userProfilePanelGo;
	public GameObject userProfileGo;

	public TabManager tabManager;

	void Awake ()
	{
		// Set in Awake so the callback is in place before Start draws and before any tab click.
		tabManager.callback = OnTabClick;
	}

	void Start ()
	{
		print("UIParentUserCenter");
		NetTest.userInfoGet();
		NetTest.taskGet();
		refreshUI();
		ParentEventManager.Instance.AddEvent("3", usertInfoReturn);
		ParentEventManager.Instance.AddEvent("12", userTaskReturn);
	}

	public void refreshUI ()
	{
		lblUserName.text = ParentUser.getInstance().nickName;
		starSatisfaction.setCurrentNum(ParentUser.getInstance().satisfactionValue);
		lblAllScore.text = "" + ParentUser.getInstance().score;
		lblInsistValue.text = "" + ParentUser.getInstance().insistValue;
		lblLevel.text = "" + ParentUser.getInstance().level;

		UIEventListener.Get(userProfileGo).onClick = UserProfileDown;
		// Starts at 1: each picker object is found by the name "userProfile" plus an index from 1
		// to Length-1.
		for(int i = 1; i < ParentHallData.ParentProfileName.Length; i++)//遍历小头像
		{
			GameObject profileObj = userProfilePanelGo.transform.Find("userProfile" + i).gameObject;
			UIEventListener.Get(profileObj).onClick = OnUserProfileChange;
		}
		userProfilePanelGo.SetActive(false);
		userProfileGo.GetComponent<UISprite>().spriteName = ParentUser.getInstance().ProfileStr;
		foreach(UITaskItem item in taskItemContainer.GetComponentsInChildren<UITaskItem>())
		{
			Destroy(item.gameObject);
		}

		List<int> cardIDs = null;
		if(tabManager.selectedIndex == 0)
		{
			cardIDs = ParentTaskCardManager.getInstance().taskCardIDList_todo;
		}
		else
		{
			cardIDs = ParentTaskCardManager.getInstance().taskCardIDList_finish;
		}

		for(int i = 0; i < cardIDs.Count; i++)
		{
			int item = cardIDs[i];
			ParentTaskCard card = ParentTaskCardManager.getInstance().taskCardList.getValue(item);
			UITaskItem cardGo = NGUITools.AddChild(taskItemContainer, taskItemPrefab).GetComponent<UITaskItem>();
			cardGo.TaskCard = card;
			UIEventListener.Get(cardGo.gameObject).onClick = OnGameClick;
			Vector3 pos = cardGo.transform.localPosition;
			// Rows stack down from y=246, each step being the sprite height plus 17. Example: with
			// height 150, rows sit at 246, 79 and -88.
			cardGo.transform.localPosition = new Vector3(pos.x, 246 - ((cardGo.GetComponent<UISprite>().height + 17) * i), pos.z);
		}
	}

	void Update ()
	{
	}

	void OnDestroy ()
	{
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("3", usertInfoReturn);
		ParentEventManager.Instance.RemoveEvent("12", userTaskReturn);
	}

	private void OnGameClick (GameObject go)
	{
		print("item click!");

		ParentTaskCardManager.getInstance().currentTaskCard = (go.GetComponent<UITaskItem>().TaskCard);
		print(ParentTaskCardManager.getInstance().currentTaskCard.taskData.title);

		UIParentTaskCard.showMode = 0;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
	}

	public void OnConfirmTips ()
	{
		taskConfirmPanel.gameObject.SetActive(false);

		UIParentTaskCard.showMode = 0;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
	}

	public void OnConfirmComplete ()
	{
		taskConfirmPanel.gameObject.SetActive(false);

		// The id is read before currentTaskCard is cleared, since it is needed to remove the card
		// below.
		int id = ParentTaskCardManager.getInstance().currentTaskCard.ID;
		print("OnConfirmComplete  id:" + id);
		ParentTaskCardManager.getInstance().currentTaskCard = null;//重置为空
		// The card is removed from the dictionary and from the to-do and finished lists used by refreshUI.
		ParentTaskCardManager.getInstance().taskCardList.Remove(id);
		ParentTaskCardManager.getInstance().taskCardIDList_todo.Remove(id);
		ParentTaskCardManager.getInstance().taskCardIDList_finish.Remove(id);

		refreshUI();
	}

	public void UserProfileDown (GameObject go)
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_UserInfo);
	}

	public void OnUserProfileChange (GameObject go)
	{
		// Only the last character of the name is parsed, so a picker's name must end in a single
		// digit that indexes ParentProfileName.
		int profileIndex = int.Parse(go.name.Substring(go.name.Length-1));
		userProfileGo.GetComponent<UISprite>().spriteName = ParentHallData.ParentProfileName[profileIndex];
		// The button's normal sprite is set too, so the new picture stays after the button changes
		// state.
		userProfileGo.GetComponent<UIButton>().normalSprite = ParentHallData.ParentProfileName[profileIndex];
		userProfilePanelGo.SetActive(false);
	}

	public void OnTabClick (int tabIndex)
	{
		print("OnTabClick:" + tabIndex);
		refreshUI();
	}

	private void usertInfoReturn (string strEvent, string args)
	{
		refreshUI();
	}

	private void userTaskReturn (string strEvent, string args)
	{
		refreshUI();
	}
}
