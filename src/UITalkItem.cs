/*
 * One line of a conversation: setting talkData picks an avatar sprite by speaker type and shows
 * the text in bold. Type 0 uses a boy or girl prefix depending on whether the user's Sex equals 1,
 * type 1 uses the father prefix and type 2 the mother prefix; any other type leaves the sprite
 * unchanged. The expression suffix comes from a lookup built on first use from
 * ParentHallData.UserExpression.
 */
using UnityEngine;

public class UITalkItem : MonoBehaviour {
    public UISprite sptExpression;
    public UILabel lblContent;

    private ParentTalkItem _talkData;
    public DictionaryList<int,string> ExpressIDStrDic;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public ParentTalkItem talkData
    {
        set {
            _talkData = value;
            if (_talkData.talkType == 0) {
                sptExpression.spriteName = (ParentUser.getInstance().Sex == 1 ? "boy-" : "girl-") + getExpressionStr(_talkData.expressionID);
            }
            else if (_talkData.talkType == 1)
            {
                sptExpression.spriteName = "father-" + getExpressionStr(_talkData.expressionID);
            }
            else if (_talkData.talkType == 2)
            {
                sptExpression.spriteName = "mother-" + getExpressionStr(_talkData.expressionID);
            }
            
            lblContent.text = UIUtil.LabelTextBold(_talkData.content);
        }
    }

    public string getExpressionStr(int _expressionID) {
        if (ExpressIDStrDic == null) {
            ExpressIDStrDic = new DictionaryList<int, string>();
            // Each entry is split on ':' with the name first and the numeric ID second, so
            // "smile:3" maps 3 to "smile"; an entry without a colon or with a non-numeric ID
            // throws.
            foreach (string str in ParentHallData.UserExpression) {
                string[] arr = str.Split(new char[] { ':' });
                ExpressIDStrDic.Add(int.Parse(arr[1]), arr[0]);
            }
        }
        return ExpressIDStrDic.getValue(_expressionID);
    }
}
