/*
 * Lists trainings. Awake initialises the training list, and Start reports the scene as loaded and
 * adds one item per training in list order.
 */
using UnityEngine;

public class UIParentTraining : MonoBehaviour {

    public GameObject listContentGo;
    public GameObject listItemPrefab;

    void Awake()
    {
        ParentTrainingManager.getInstance().initTrainingList();
    }
    // Use this for initialization
    void Start()
    {
        ParentScenesManager.getInstance().SceneLoaded();
        refreshList();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void refreshList()
    {
        for (int i = 0; i < ParentTrainingManager.getInstance().trainingList.Length(); i++)
        {
            ParentTraining data = ParentTrainingManager.getInstance().trainingList.getValueByIndex(i);
            GameObject itemGO = NGUITools.AddChild(listContentGo, listItemPrefab);
            UIParentTrainingItem itemConponent = itemGO.GetComponent<UIParentTrainingItem>();
            itemConponent.setContent(data);

            Vector3 loc = itemConponent.transform.localPosition;
            // Items stack downward from y = 1000, each step being the sprite height plus 22. With
            // a 200-high sprite, item i = 2 sits at 1000 - 222 * 2 = 556.
            itemConponent.transform.localPosition = new Vector3(loc.x,
                    1000 - (itemConponent.GetComponent<UISprite>().height + 22) * i,
                    loc.z);
        }
    }

}
