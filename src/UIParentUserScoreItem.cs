/*
 * One dated score row: a numeric score shows stars, and anything else shows the empty-content
 * object instead.
 */
using UnityEngine;

public class UIParentUserScoreItem : MonoBehaviour {

    public GameObject stars;
    public UILabel lb_PlanDate;
    public UISprite[] spr_Stars;

    public GameObject contentNull;

	// Use this for initialization
	void Start () {
	
	}

    public void SetContent(string score,string dateTime)
    {

        lb_PlanDate.text = dateTime;
        // Clearing to zero first leaves every yellow star hidden when parsing fails.
        SetStars(0);
        int scoreInt;
        if(int.TryParse(score, out scoreInt))
        {
            SetStars(scoreInt);
            stars.SetActive(true);
            contentNull.SetActive(false);
        }else
        {
            stars.SetActive(false);
            contentNull.SetActive(true);
        }
    }

    private void SetStars(int score)
    {
        for (int i = 0; i < spr_Stars.Length; i++)
        {
            // Score 3 with five stars lights stars 0 to 2. A negative score lights none, and a
            // score above the count lights all.
            if (i < score)
            {
                spr_Stars[i].transform.FindChild("star_Yellow").gameObject.SetActive(true);
            }else
            {
                spr_Stars[i].transform.FindChild("star_Yellow").gameObject.SetActive(false);
            }
        }
    }

    public void BtnGoScore()
    {

    }
	
}
