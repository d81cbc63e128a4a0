/*
 * Shows a task card's title, days completed, score and difficulty stars. Start calls refreshUI, so
 * TaskCard must be assigned before the first frame.
 */
using UnityEngine;

public class UITaskItem : MonoBehaviour
{
    public UILabel lblTaskName;
    public UILabel lblLastDays;
    public UILabel lblScore;

    public UIValueStar starDifficultValue;

    private ParentTaskCard taskCard;
    

    public ParentTaskCard TaskCard
    {
        get { return taskCard; }
        set { taskCard = value; }
    }

	// Use this for initialization
	void Start () {
        refreshUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void refreshUI()
    {
        lblTaskName.text = taskCard.taskData.title;
        lblLastDays.text = "" + taskCard.completeDays;
        lblScore.text = "" + taskCard.taskData.score;

        // Difficulty is rounded half away from zero before it becomes a star count, so 2.5 shows 3
        // stars and 2.4 shows 2.
        starDifficultValue.setCurrentNum((int)System.Math.Round(taskCard.taskData.difficultyValue, System.MidpointRounding.AwayFromZero));
    }
}
