/*
 * Main menu that shows training, test and task progress from ParentUserSchedule. It draws the
 * current values in Start, requests a fresh schedule, and redraws when event "16" answers. The day
 * lesson button opens the info scene for the training named by the schedule.
 */
using UnityEngine; 

public class UIParentMainNew : MonoBehaviour
{
    public UIParentMainNew()
	{
	}

    public UIParentPercent trainingPercent;
    public UIParentPercent testPercent;
    public UIParentPercent taskPercent;
    public UILabel lblTraining;

    void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	    // ParentApp's flag makes Yunwa start and log in only while the flag is unset, not on every
	    // Awake.
	    if (!ParentApp.getInstance().isYunwaInit)//是否完成了init
	    {
	        Yunwa.getInstance().init();
	        Yunwa.getInstance().login();
	        ParentApp.getInstance().isYunwaInit = true;
	    }
    }
    void Start()
	{
        NetTest.scheduleList();
		ParentScenesManager.getInstance().SceneLoaded();
        ParentDayProgressManager.getInstance().isInDayProgress = false;

        refreshUI();

        ParentEventManager.Instance.AddEvent("16", userScheduleReturn);

    }

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("16", userScheduleReturn);
    }

    void Update()
	{
        
    }

   
	void refreshUI()
	{
	    // Shows whatever ParentUserSchedule holds at the moment; runs again when the schedule
	    // reply arrives.
	    trainingPercent.setPercent(ParentUserSchedule.getInstance().trainingSchedule);

        testPercent.setPercent(ParentUserSchedule.getInstance().testSchedule);

        taskPercent.setPercent(ParentUserSchedule.getInstance().taskSchedule);

        lblTraining.text = UIUtil.LabelTextBold(ParentUserSchedule.getInstance().trainingString);

	}

    public void dayLessionDown()
	{

        print("dayLession...");

        // The training list is built before the lookup by the schedule's trainingID. The training
        // found becomes current and is reported to analytics before the scene switch.
        ParentTrainingManager.getInstance().initTrainingList();
	    ParentTraining temp = ParentTrainingManager.getInstance().trainingList.getValue(ParentUserSchedule.getInstance().trainingID);
	    ParentTrainingManager.getInstance().CurrentTraining = temp;
        UmengAnalysis.instance.GameDayEnter(temp.trainingID);

         ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);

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

    private void userScheduleReturn(string strEvent, string args)
    {
       
        refreshUI();
    }
}
