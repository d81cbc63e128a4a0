/*
 * Main menu that keeps the screen awake and starts and logs in Yunwa on every Awake. It tells the
 * scene manager the scene has loaded and routes its buttons to scenes. Both dayLessionDown and
 * trainingDown open Scene_Training.
 */
using UnityEngine;

public class UIParentMain : MonoBehaviour
{
    public UIParentMain()
	{
	}
    void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
        Yunwa.getInstance().init();
        Yunwa.getInstance().login();
    }
    void Start()
	{
		ParentScenesManager.getInstance().SceneLoaded();
        ParentDayProgressManager.getInstance().isInDayProgress = false;

        refreshUI();

    }
    void Update()
	{
    }
	void refreshUI()
	{
	}
    public void dayLessionDown()
	{

        print("dayLession...");
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Training);
    }

    public void testDown()
	{
        print("test...");
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestList);

    }

    public void trainingDown()
	{
        print("training...");
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Training);
    }

    public void taskDown()
	{
		print("task...");
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskList);
	}
}
