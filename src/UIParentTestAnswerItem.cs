/*
 * Holds one answer's data for a test answer button and shows its text.
 */
using UnityEngine;

public class UIParentTestAnswerItem : MonoBehaviour {
	
	public ParentTestAnswer answerData;
	public UILabel lblAnswer;
	// Use this for initialization
	void Start () {
		
	}
	
    public void setAnswerData(ParentTestAnswer data)
    {
		answerData = data;
        lblAnswer.text = answerData.content;

    }
}
