/*
 * Keeps the most recently woken instance in a static field so other screens can reach it through
 * getInstance(). Pre-fills a phone-number input from UIParentLogin.number when that value passes
 * CommonUtil.IsTelephone. Also drives a 60-second countdown that a caller ticks every frame.
 */
using UnityEngine;

public class UIParentLoginManager : MonoBehaviour

{
    private static UIParentLoginManager instance;

    public static UIParentLoginManager getInstance()
    {
        return instance;
    }

    private void Awake()
    {
        UIParentLoginManager.instance = this;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ShowPhoneNumber(UIInput input)
    {
        if(UIParentLogin.number==null)
            return;
        if (!CommonUtil.IsTelephone(UIParentLogin.number))
            return;
        input.value = UIParentLogin.number;
    }

    /// <summary>
    /// Computes whole seconds since time, ignoring the incoming second value. For example, time 10
    /// and RealTime.time 25.7 give 15 and the label "45s". At 60 seconds it clears the caller's
    /// flag through ref, hides go and shows go1.
    /// </summary>
    public void ShowSecond(UISprite go,UISprite go1,float second,float time,ref bool bool1)
    {
       
        if (bool1)
        {
            second = (int)(RealTime.time - time);
            if (second < 60)
            {
                go.transform.GetChild(0).GetComponent<UILabel>().text = (60 - second) + "s";
            }
            else
            {
                bool1 = false;
                go.gameObject.SetActive(false);
                go1.gameObject.SetActive(true);
            }
        }
    }
}
