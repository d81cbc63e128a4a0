/*
 * Star rating display: each refresh resets every star by showType, then enables and paints full
 * stars in proportion to currentNum over maxNum.
 */
using UnityEngine;

public class UIValueStar : MonoBehaviour {

	public int showType;

	public UISprite[] starSprites;
	public string[] starSpriteNames;


	public float currentNum;
	public float maxNum=1.0f;

	// Use this for initialization
	void Start () {
		refreshUI ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setCurrentNum(int _currentNum){
		currentNum=_currentNum;
		if(currentNum>maxNum){
			currentNum=maxNum;
		}
		refreshUI ();
	}

	public void refreshUI(){
		clearStartSprite ();
		float percent = currentNum / maxNum;
		float dot = 1.0f / starSprites.Length;
		// Example: 5 stars, maxNum 10, currentNum 7 give percent 0.7, dot 0.2 and num 3.5; the
		// loop fills stars 0 to 3, and the half sprite then replaces star 3.
		float num = percent / dot;
		
		for (int i = 0; i < num; i++) {
			starSprites [i].enabled = true;
			starSprites [i].spriteName = starSpriteNames [0];
		}
		// The half sprite is applied only when the fraction is above 0.3 and num is below length.
		if (showType == 0 && (num - ((int)num) > 0.3) && num < starSprites.Length) {
			starSprites [(int)num].spriteName = starSpriteNames [1];
		}
	}

	private void clearStartSprite()
	{
		// Type 0 paints starSpriteNames[2], type 1 paints [1], type 2 hides every star until the
		// fill loop re-enables some; other values leave sprites as they were.
		switch (showType) {
		case 0:
			for (int i = 0; i < starSprites.Length; i++) {
				starSprites [i].spriteName = starSpriteNames [2];
			}
			break;
		case 1:
			for (int i = 0; i < starSprites.Length; i++) {
				starSprites [i].spriteName = starSpriteNames [1];
			}
			break;
		case 2:
			for (int i = 0; i < starSprites.Length; i++) {
				starSprites [i].enabled=false;
			}
			break;
		default:
			break;
		}

	}
}
