/*
 * Fills in one plan tag with a bold word and the "1_"-prefixed colour sprite. A word of two or
 * more characters widens the background from 52 to 91. It also shifts the tag right by 19 (39/2 in
 * integer division) and adds 39 to UIParentPlan.itemTagX.
 */
using UnityEngine;

public class UIParentPlanTagItem : MonoBehaviour {
    
    public UISprite spr_Bg;
    public UILabel lb_Word;

    public static int width1 = 52;
    public static int width2 = 91;

	// Use this for initialization
	void Start () {
        
	}

    public void SetContent(string color, string word)
    {
        lb_Word.text = UIUtil.LabelTextBold(word);
        spr_Bg.spriteName = "1_" + color;

        //如果是多个汉字，例如“补钙”，则重新定义tag的位置和宽度
        if (word.Length > 1)
        {
            Vector3 temp = this.transform.localPosition;
            this.transform.localPosition = new Vector3(temp.x + (width2 - width1) / 2, temp.y, temp.z);
            spr_Bg.width = width2;
            UIParentPlan.itemTagX += width2 - width1;
        }
    }
}
