/*
 * Marks the child TabItem whose tabIndex matches the chosen index as selected and every other
 * child unselected, then calls callback. Start applies selectedIndex, so callback needs assigning
 * before then.
 */
using UnityEngine;

public class TabManager : MonoBehaviour {

	public delegate void CallBack(int index);
	public CallBack callback;
	public  int selectedIndex;
	// Use this for initialization
	void Start () {
		OnTabItemSelected(selectedIndex);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void OnTabItemSelected(int index){
		selectedIndex = index;
		TabItem[] tabs =   gameObject.GetComponentsInChildren<TabItem>();

		foreach(TabItem tab in tabs){
			if(tab.tabIndex == index)
			{
				tab.BSelected = true;
			}
			else {
				tab.BSelected = false;
			}
		}

		callback(index);
	}
}
