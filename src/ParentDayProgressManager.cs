/*
 * Steps through a fixed daily script of entries written as "type:data" and joined by |. Each
 * nextProgress call moves to the next entry and starts a game scene or a task card for it. A call
 * made after the last entry goes to the main scene instead. The script is split once, when the
 * shared instance is created.
 */
using UnityEngine;

public class ParentDayProgressManager
{
    private static ParentDayProgressManager instance;

    public bool isInDayProgress = false;

 

    /// <summary>
    /// Read only by init, so a change after the instance exists has no effect until init runs
    /// again.
    /// </summary>
    public static string dayLession = "3:1|4:2|3:2";

    public string[] dayLessionArray;


    public ParentDayProgressManager()
    {
        init();
    }

    public static ParentDayProgressManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentDayProgressManager();
        }
        return instance;
    }


    /// <summary>
    /// -1 means not started. CurrentProgress indexes the array at -1 until nextProgress runs once,
    /// which throws.
    /// </summary>
    public int currentIndex = -1;


    public string CurrentProgress
    {
        get
        {
            return dayLessionArray[currentIndex];
        }
    }

    public void nextProgress()
    {
        // With the default script: -1 moves to 0 ("3:1") and starts game "1"; 0 moves to 1 ("4:2")
        // and starts task card 2; 1 moves to 2 ("3:2") and starts game "2"; the next call sees the
        // last index and goes to the main scene.
        if(!isLastProgress())
        {
            currentIndex++;
            int type = int.Parse(CurrentProgress.Split(':')[0]);
            string data = CurrentProgress.Split(':')[1];
            // Types 1 and 2, and any unknown type, move the index forward without changing the
            // scene.
            switch(type)
            {
                case 1:  //海报
                    break;
                case 2:  //任务卡
                    break;
                case 3:  //培养
                    startGame(data);
                    break;
                case 4:   //范例课
                    startTask(data);
                    break;
            }

        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Main);
        }



    }


    public void startGame(string data)
    {
        // Data other than "1" or "2" starts nothing.
        if(data == "1")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlx);
        }
        else if(data == "2")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsIntro);
        }


    }

    public void startTask(string data)
    {
        // Sets the task card's show mode and marks the new card as not completed today. Both
        // happen before the scene switch.
        UIParentTaskCard.showMode = 2;
        ParentTaskCard tempCard = ParentTaskCardManager.getInstance().newTaskCard(int.Parse(data));
        tempCard.isCompleteToday = false;
        ParentTaskCardManager.getInstance().currentTaskCard = tempCard;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
    }



    /// <summary>
    /// True at or past the last index, so repeated calls after the end keep returning to the main
    /// scene.
    /// </summary>
    public bool isLastProgress()
    {
        if (currentIndex >= dayLessionArray.Length - 1)
        {
            return true;
        }
        return false;
    }


    public void init()
    {
        dayLessionArray = dayLession.Split('|');
    }



}
