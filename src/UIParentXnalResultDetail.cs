/*
 * Lists every answered item of itemList_show as prefab rows stacked downward, then puts the button
 * group beneath the last row. refreshUI must set currentBtnGo before refreshList runs, because the
 * layout reads that object's BoxCollider height. The buttons replay at difficulty 2, restart the
 * game by its type, or return to the training info scene.
 */
using UnityEngine;

public class UIParentXnalResultDetail : MonoBehaviour 
{
	public GameObject listContentGo;
	public GameObject listItemPrefab;

	public GameObject buttonGroup;

	public GameObject btnNext;
	
	GameObject currentBtnGo;

	void Awake()
	{


	}
	// Use this for initialization
	void Start () 
	{
		UIParentHeader.getInstance().setHeader(1,"喜怒哀乐知多少？",true,"关闭",UIParentHeader.getInstance().closeGame);

		refreshUI();

		NetTest.GetGameList();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void refreshUI()
	{
			currentBtnGo = buttonGroup;
			btnNext.SetActive(false);
			buttonGroup.SetActive(true);
		// refreshList adds children every time it runs, so calling it twice would duplicate the
		// rows.
		refreshList();
	}
	void refreshList()
	{
		int posY = 1364; 
		int cellHeight = 0;
		
		int currentHeight = 0;
		ParentGameXnalItem item;
		UIParentXnalResultDetailItem itemGo;

		for(int i=0;i<ParentGameXnalManager.getInstance().itemList_show.Count;i++)
		{
			item = ParentGameXnalManager.getInstance().itemList_show[i];
			// Items after an early end were never answered and are not shown.
			if(item.emotionWordsSelected == null)
				continue;
			itemGo = NGUITools.AddChild(listContentGo,listItemPrefab).GetComponent<UIParentXnalResultDetailItem>();
			// The row number is i+1 from the full list, so skipped items leave gaps in the
			// numbering.
			itemGo.setData(item,i+1);
			
			Vector3 pos_temp = itemGo.transform.localPosition;
			cellHeight = 649;
			// Each step moves down half of this row plus half of the one before. Starting at 1364
			// with 649-high rows, integer halves of 324 give 1040, then 392.
			posY -= cellHeight/2+currentHeight/2;
			
			itemGo.transform.localPosition = new Vector3(pos_temp.x,posY,pos_temp.z);
			currentHeight = cellHeight;
		}
			// The collider height is truncated to int. With no rows, currentHeight is 0, so the
			// buttons sit at 1364 minus half their height.
			cellHeight = (int)currentBtnGo.gameObject.GetComponent<BoxCollider>().size.y;
			
			posY -= cellHeight/2+currentHeight/2;
			
		Vector3 pos_temp_12 = currentBtnGo.transform.localPosition;
			currentBtnGo.transform.localPosition = new Vector3(pos_temp_12.x,posY,pos_temp_12.z);
			currentHeight = cellHeight;
	}
	public void NextDown()
	{
		if(ParentGameXnalManager.getInstance().difficulty == 1)
		{
			ParentGameXnalManager.getInstance().difficulty ++;	
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnal);
		}
	}
	public void RedoDown()
	{
		ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
	}
	public void ReturnDown()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
	}
	
}
