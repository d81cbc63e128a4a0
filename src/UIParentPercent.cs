using UnityEngine;

public class UIParentPercent : MonoBehaviour
{

    public UISprite sptPercent;

    public UILabel lblPercent;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void refershUI() {
    }

    /// <summary>
    /// _percent is a fraction from 0 to 1; the fill is inverted, so 0.3 gives fillAmount 0.7 and
    /// label 30%.
    /// </summary>
    public void setPercent(float _percent)
    {
        sptPercent.fillAmount = 1 - _percent;
        // The cast truncates, so 0.999 shows 99%.
        lblPercent.text = UIUtil.LabelTextBold(((int)(_percent * 100)) + "%");
    }


}
