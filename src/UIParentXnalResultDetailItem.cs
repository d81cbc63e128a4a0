/*
 * Fills one row of the detail list. setData stores the item and its position and then draws. At
 * difficulty 1 the easy panel shows one emotion type and one word. At any other value the hard
 * panel shows a type and two words. The correct answer is looked up from 1-based id strings, and
 * the player's choice is shown as stored.
 */
using UnityEngine;

public class UIParentXnalResultDetailItem : MonoBehaviour 
{
	public UILabel lblIndex;
	public UILabel lblTitle;

	public GameObject goEasy;
	public GameObject goHard;

	public UILabel lblRightContent_easy;
	public UILabel lblYourContent_easy;
	public UISprite sptRight_easy;

	public UILabel lblRightContent_hard;
	public UILabel lblYourContent_hard;
	public UISprite sptRight_hard;

	public UILabel lblExplain;

	private ParentGameXnalItem data;
	private int index;

	void refreshUI()
	{
		lblIndex.text = "" +index;
		lblTitle.text = UIUtil.LabelTextBold(data.title);
		if(data.difficulty == 1)
		{
			goEasy.SetActive(true);
			goHard.SetActive(false);

			// The ids are 1-based strings, so "3" reads entry 2 of the arrays. A non-numeric id
			// makes int.Parse throw.
			lblRightContent_easy.text = UIUtil.LabelTextBold(ParentGameXnalManager.EMOTION_TYPE[int.Parse(data.emotionType)-1] + " " + ParentGameXnalManager.EMOTION_WORDS[int.Parse(data.emotionWords[0])-1]);
			lblYourContent_easy.text = UIUtil.LabelTextBold(data.emotionTypeSelected + " " + data.emotionWordsSelected[0]);
			// The sprite name comes only from isSelectedRight.
			sptRight_easy.spriteName = data.isSelectedRight ? "正确" : "错误";

		}
		else
		{
			goEasy.SetActive(false);
			goHard.SetActive(true);

			print("_______________" + data.itemId + "___" + data.emotionType);
			print("data.emotionWords[0]" + data.emotionWords[0]);
			print("data.emotionWords[1]" + data.emotionWords[1]);
			// A blank or whitespace-only emotionType shows an empty type instead of failing in
			// int.Parse.
			string emoType = data.emotionType.Trim().Length >0 ? ParentGameXnalManager.EMOTION_TYPE[int.Parse(data.emotionType)-1] : "";
			// Hard items need at least two word ids and two selected words, otherwise the indexing
			// throws.
			string word1 =  ParentGameXnalManager.EMOTION_WORDS[int.Parse(data.emotionWords[0])-1];
			string word2 = ParentGameXnalManager.EMOTION_WORDS[int.Parse(data.emotionWords[1])-1];

			lblRightContent_hard.text = UIUtil.LabelTextBold(emoType + " " + word1 + " " + word2);
			lblYourContent_hard.text = UIUtil.LabelTextBold(data.emotionTypeSelected + " " + data.emotionWordsSelected[0] + " " + data.emotionWordsSelected[1]);
			sptRight_hard.spriteName = data.isSelectedRight?"正确" : "错误";

		}
		lblExplain.text = UIUtil.LabelTextBold(data.explain);
	}
	public void setData(ParentGameXnalItem _data,int _index)
	{
		data = _data;
		// index is only shown, so it must be set before refreshUI runs.
		index = _index;

		refreshUI();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
