using UnityEngine;

/// <summary>
/// Intro page that only leads on to the game scene.
/// </summary>
public class UIParentWtpgsIntro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UIParentHeader.getInstance ().setHeader (1, "这个问题抛给谁？", true, "关闭", UIParentHeader.getInstance ().closeGame);

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void NextBtnDown(){
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameWtpgs);
	}
}
