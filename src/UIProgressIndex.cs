/*
 * Draws a row of page dots as NGUI children, one per position up to length, with the dot at index
 * using the highlighted sprite. Setting Index destroys every child UISprite and rebuilds the whole
 * row.
 */
using UnityEngine;

public class UIProgressIndex : MonoBehaviour {

	public GameObject dotItemPrefab;

	public int length;

	public int spriteDepth = 1;

	private int index;

	static int DOT_ITEM_WIDTH = 42;

	// Use this for initialization
	void Start () {

		refreshUI ();
	}


	private void refreshUI()
	{
		for (int i = 0; i < length; i++) {
			UISprite item = NGUITools.AddChild (this.gameObject, dotItemPrefab).GetComponent<UISprite> ();
			item.depth = spriteDepth;
			if(i==index){
				item.spriteName="翻页圆点";
			}else{
				item.spriteName="翻页圆点-黑色透明";
			}
			Vector3 itemPos = item.transform.localPosition;
			// Row starts at minus half its total width: length 5 gives -105, placing dots at -105,
			// -63, -21, 21 and 63.
			float x=-((float)DOT_ITEM_WIDTH*length)/2f;
			item.transform.localPosition = new Vector3(x+i*DOT_ITEM_WIDTH,itemPos.y,itemPos.z);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public int Index {
		get {
			return this.index;
		}
		set {
			index = value;
			clear();
			refreshUI();
		}
	}

	public void clear ()
	{
		UISprite[] sp= gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite item in sp){
			GameObject.Destroy(item.gameObject);
		}
	}


}
