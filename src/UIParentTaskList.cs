/*
 * Builds the task card grid. Start requests tasks through NetTest.taskGet and listens for event
 * "12", whose handler rebuilds the list. A rebuild removes the existing items, then lists the
 * cards of taskCardList, followed by those of taskCardList_all whose ID is not already in
 * taskCardList. It lays them out two per row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentTaskList : MonoBehaviour {

    public GameObject taskItemContainer;
    public GameObject taskItemPrefab;
	// Use this for initialization
	void Start () {
        NetTest.taskGet();
        ParentEventManager.Instance.AddEvent("12", userTaskReturn);
	}
	
    void OnDestroy() { 
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("12", userTaskReturn);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void refreshList()
    {
        UIParentTaskListItem[] taskItemArray = taskItemContainer.GetComponentsInChildren<UIParentTaskListItem>();
        foreach (UIParentTaskListItem item in taskItemArray)
        {
            // DestroyImmediate removes old items at once, so they are gone before the new children
            // are added in the same call.
            DestroyImmediate(item.gameObject);
        }

        
        List<ParentTaskCard> taskCardList = new List<ParentTaskCard>();
        for (int i = 0; i < ParentTaskCardManager.getInstance().taskCardList.Length(); i++)
        {
            taskCardList.Add(ParentTaskCardManager.getInstance().taskCardList.getValueByIndex(i));
        }
        for (int j = 0; j < ParentTaskCardManager.getInstance().taskCardList_all.Length(); j++)
        {
            ParentTaskCard tempTaskCard = ParentTaskCardManager.getInstance().taskCardList_all.getValueByIndex(j);
            if (!ParentTaskCardManager.getInstance().taskCardList.ContainsKey(tempTaskCard.ID))
            {
                taskCardList.Add(tempTaskCard);
            }
        }

        int count = 0;
        for (int i = 0; i < taskCardList.Count; i++)
        {
            ParentTaskCard data = taskCardList[i];
            UIParentTaskListItem itemConponent = NGUITools.AddChild(taskItemContainer, taskItemPrefab).GetComponent<UIParentTaskListItem>();
            itemConponent.setData(data);

            Vector3 loc = itemConponent.transform.localPosition;
            float width = itemConponent.GetComponent<BoxCollider>().size.x;
            float height = itemConponent.GetComponent<BoxCollider>().size.y;
            float horizontalSpacing = 55;
            float verticalSpacing = 75;
            float init_x = -(width + horizontalSpacing) / 2;
            float init_y = 780;
            // i % 2 alternates columns and i / 2 (integer division) drops a row every two items.
            // For example, with width 300, init_x = -355 / 2 = -177.5, and item 3 lands at x =
            // -177.5 + 355 + loc.x, y = 780 - (height + 75) * 1.
            itemConponent.transform.localPosition = new Vector3(init_x + loc.x + (i % 2) * (width + horizontalSpacing), init_y - (height + verticalSpacing) * (i / 2), loc.z);
        }

    }

    private void userTaskReturn(string strEvent, string args)
    {
        refreshList();
    }
}
