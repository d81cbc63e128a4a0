/*
 * Draws one talk bubble of this conversation game. Assigning talkData picks an expression sprite
 * by speaker and id and sets the text. Id-to-name pairs are read from
 * ParentHallData.UserExpression into a per-instance map on the first lookup.
 */
using UnityEngine;
using LitJson;

public class UIWtpgsTalkItem : MonoBehaviour 
{
	public UISprite sptExpression;
	public UILabel lblContent;


	private ParentGameWtpgsTalkItem _talkData;
	public ParentGameWtpgsTalkItem talkData
	{
		set
		{
			_talkData = value;
			// The user prefix follows Sex, with 1 for "boy-" and any other value for "girl-".
			// Types other than 0 to 2 only update the text.
			if(_talkData.talkType == 0)//user
			{
				sptExpression.spriteName = (ParentUser.getInstance().Sex==1?"boy-":"girl-") + getExpressionStr(_talkData.expressionID);
			}
			else if(_talkData.talkType == 1)//父亲
			{
				
				sptExpression.spriteName = "father-" + getExpressionStr(_talkData.expressionID);
			}
			else if(_talkData.talkType == 2)//母亲
			{
				sptExpression.spriteName = "mother-" + getExpressionStr(_talkData.expressionID);
			}
			lblContent.text = UIUtil.LabelTextBold(_talkData.content);
		}
	}

	public DictionaryList<int,string> ExpressIDStrDic;
	public string getExpressionStr(int _expressionID)
	{
		// The map is filled lazily, once per component. Each entry is split on ':' into a name and
		// a numeric id, so "cry:2" stores 2 as "cry".
		if(ExpressIDStrDic == null)
		{
			ExpressIDStrDic = new DictionaryList<int,string>();
			foreach(string item in ParentHallData.UserExpression)
			{
				string[] arr = item.Split(':');
				ExpressIDStrDic.Add(int.Parse(arr[1]),arr[0]);
			}
		}
		return ExpressIDStrDic.getValue(_expressionID);
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
