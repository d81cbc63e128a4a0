/*
 * Runs a star-rating feedback screen. Start greys every child star sprite and routes every child
 * button's click to BtnDown. BtnDown reads the rating from the last character of the clicked
 * button's name and lights that many stars. BtnSubmitDown sends the rating for the current plan.
 * The "2018" server reply shows a tip whose button opens the My scene.
 */
using UnityEngine;
public class UIParentStarControl : MonoBehaviour
{
    #region Fields
    UISprite[] stars;
    UIButton[] btns;
    string[] starNames = { "点亮星星", "灰色星星" };
	/// <summary>
	/// Starts at 1, so submitting without a click sends a rating of 1.
	/// </summary>
	int index = 1;

    #endregion

    #region Unity Funcs
    // Use this for initialization
    void Start()
    {
        ParentCourseManage.GetInstance().currentPlanIsFinish = false;
        UIParentHeader.getInstance().setHeader(1, "方案反馈", true);

        stars = transform.GetComponentsInChildren<UISprite>();
        btns = transform.GetComponentsInChildren<UIButton>();

        foreach (UISprite su in stars)
        {
            su.spriteName = starNames[1];
        }

        foreach (UIButton uib in btns)
        {
            UIEventListener.Get(uib.gameObject).onClick=BtnDown;
        }

        ParentEventManager.Instance.AddEvent("2018", GradeIsFinishReturn);
     
    }

    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("2018", GradeIsFinishReturn);

    }
    #endregion

    private void GradeIsFinishReturn(string strEvent, string args)
    {
        UIParentComfirm.instance.ShowTipsBtn("恭喜您，评分完毕！", GoMy, "好的", -1f);
    }

    private void GoMy()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
    }

    private void BtnDown(GameObject button)
    {
        // Only a single trailing digit is read, e.g. "Star3" gives 3. A name not ending in a digit
        // makes int.Parse throw.
        index = int.Parse(button.name.Substring(button.name.Length - 1));
        
		// Stars follow the child order from GetComponentsInChildren; with index 3, entries 0–2
		// light up and the rest go grey.
		for(int i=0;i<(stars.Length);i++)
		{
			if(i<index)
			{
				stars[i].spriteName=(starNames[0]);
                // The button's normalSprite is set too, so the button's normal state shows the
                // same lit or grey sprite.
                stars[i].gameObject.GetComponent<UIButton>().normalSprite = starNames[0];

			}
			else
			{	
				stars[i].spriteName=(starNames[1]);
                stars[i].gameObject.GetComponent<UIButton>().normalSprite = starNames[1];
            }
		}
    }


    public void BtnSubmitDown()
    {
        NetTest.UpdateSchemeScore(ParentCourseManage.GetInstance().CurrentPlan.flagID, (index + "") + "");
        UIParentFirstPageManage.isDoPlan = true;
    }
}
