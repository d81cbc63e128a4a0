/*
 * One tab in an NGUI tab bar: a click hands tabIndex to tabManager, and setting BSelected swaps
 * this object's UISprite between the selected and unselected sprite names.
 */
using UnityEngine;

public class TabItem : MonoBehaviour {

	public int tabIndex;

	public string spriteNameSelected;
	public string spriteNameUnSelected;

	private bool bSelected;


	public TabManager tabManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		tabManager.OnTabItemSelected(tabIndex);
	}

	public bool BSelected {
		get {
			return this.bSelected;
		}
		set {
			bSelected = value;
			freshUI();
		}
	}

	private void freshUI(){
		GetComponent<UISprite>().spriteName = bSelected?spriteNameSelected:spriteNameUnSelected;
	}
}
