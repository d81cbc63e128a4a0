/*
 * Builds the test list screen. Start sets the header and resets the entry mode to 0. It then
 * either requests the latest test over the network, when no test is selected or isTest is set, or
 * lays out rows from the cached test list. Event "15" rebuilds the list; its handler is added in
 * Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIParentTestList:MonoBehaviour
{
	public GameObject listContentGo;
	public GameObject listItemPrefab;

	private float itemY;
	private float itemHeight;

	public static bool isTest = false;

	void Start ()
	{
		UIParentHeader.getInstance().setHeader(1,"测评",false);
		ParentTestManager.getInstance().testEnter = 0;
		itemHeight = listItemPrefab.GetComponent<UITexture>().height;
		if(ParentTestManager.getInstance().currentTestId == "-1" || isTest)//去最新的测试
		{
			NetTest.todayTest();
		}
		else//列表
		{
			refreshList();
		}

		ParentEventManager.Instance.AddEvent("15", testListReturn);
		LogRecord.pageListLog();
	}

	void OnDestroy ()
	{
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("15", testListReturn);
	}

	void refreshList ()
	{
		itemY = 655;
		// The panel is moved to the saved offset and its clip offset is shifted the opposite way,
		// so the visible window returns to where the user left it.
		listContentGo.GetComponent<UIPanel>().transform.localPosition = new Vector3(0, ParentTestManager.getInstance().testListPositionChange, 0);
		Vector2 panelRange = listContentGo.GetComponent<UIPanel>().clipOffset;
		listContentGo.GetComponent<UIPanel>().clipOffset = new Vector2(panelRange.x, panelRange.y - ParentTestManager.getInstance().testListPositionChange);

		DictionaryList<string, ParentTestItem> testList = ParentTestManager.getInstance().testList;
		for(int i = 0; i < testList.Length(); i++)
		{
			UIParentTestListItem item = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentTestListItem>();
			item.gameObject.SetActive(true);
			item.setContent(i, testList.getValueByIndex(i));
			Vector3 pos = item.transform.localPosition;
			item.transform.localPosition = new Vector3(pos.x, itemY, pos.z);
			// Each row sits one item height plus 3 below the last. Example: with 100-high items,
			// rows sit at y=655, 552, 449, and scrolling turns on only once itemY passes below
			// -820.
			itemY -= itemHeight + 3;
		}
		if(itemY < -820)
		{
			listContentGo.GetComponent<UIScrollView>().enabled = true;
		}
		else
		{
			listContentGo.GetComponent<UIScrollView>().enabled = false;
		}
	}

	private void testListReturn (string strEvent, string args)
	{
		print("testListReturn..............");
		refreshList();
	}
}
