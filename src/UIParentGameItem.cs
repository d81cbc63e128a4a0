/*
 * Shows one game entry. setContent fills the normal and gray name and description labels,
 * shortened to fit, and RefreshGameUI picks the visible buttons and textures from the game's
 * status and id. The button handlers check the login state: a logged-in user gets the game started
 * or its last results requested, and anyone else is sent to the login scene. Every handler reads
 * gameInfo, which setContent stores.
 */
using UnityEngine;

public class UIParentGameItem : MonoBehaviour {

	/// <summary>
	/// 游戏名
	/// </summary>
	public UILabel lbName;

	/// <summary>
	/// 游戏描述
	/// </summary>
	public UILabel lbDes;

	/// <summary>
	/// 游戏名灰色状态下的字
	/// </summary>
	public UILabel lbGrayName;

	/// <summary>
	/// 游戏描述灰色状态下的字
	/// </summary>
	public UILabel lbGrayDes;

	/// <summary>
	/// 开始按钮
	/// </summary>
	public UIButton btn_Start;

	/// <summary>
	/// 重玩按钮
	/// </summary>
	public UIButton btn_Review;

	/// <summary>
	/// 查看结果按钮
	/// </summary>
	public UIButton btn_ShowResult;

	/// <summary>
	/// 灰色状态下的texture
	/// </summary>
	public UITexture Texture_Gary;

	/// <summary>
	/// spt_队锁（灰色状态）
	/// </summary>
	public UISprite spt_Start;

	/// <summary>
	/// 游戏信息
	/// </summary>
	public ParentGameInfo gameInfo;

	/// <summary>
	/// 综合练习按钮
	/// </summary>
	public UIButton btn_MorePractice;

	/// <summary>
	/// Shown together with texture_Green in every unlocked state and hidden when the game is
	/// locked.
	/// </summary>
	public UITexture texture_White;

	public UITexture texture_Green;
	/// <summary>
	/// These ids are matched against gameInfo.id by string equality, and only in the Over state.
	/// </summary>
	static string[] noResultList = new string[] {"4","6","7","8"};//应该没有查看结果按钮的课程
	static string[] morePractice = new string[]{"4", "7", "8"};//应该有更多练习按钮的课程
	void Start () {
	}

	//设置ui
	private void RefreshGameUI(ParentGameInfo gameInfo){
		transform.gameObject.SetActive(true);
		switch (gameInfo.status) {
		case GameState.Lock:
			btn_Start.gameObject.SetActive(false);
			btn_Review.gameObject.SetActive(false);
			btn_ShowResult.gameObject.SetActive(false);
			btn_MorePractice.gameObject.SetActive(false);
			Texture_Gary.gameObject.SetActive(true);
			spt_Start.gameObject.SetActive(true);
			texture_White.gameObject.SetActive(false);
			texture_Green.gameObject.SetActive(false);
			break;
		case GameState.Start:
			btn_Start.gameObject.SetActive(true);
			btn_Review.gameObject.SetActive(false);
			btn_ShowResult.gameObject.SetActive(false);
			btn_MorePractice.gameObject.SetActive(false);
			
			Texture_Gary.gameObject.SetActive(false);
			spt_Start.gameObject.SetActive(false);
			texture_White.gameObject.SetActive(true);
			texture_Green.gameObject.SetActive(true);
			break;
		case GameState.GoOn:
			btn_Start.gameObject.SetActive(false);
			btn_Review.gameObject.SetActive(true);
			btn_ShowResult.gameObject.SetActive(false);
			btn_MorePractice.gameObject.SetActive(false);
			Texture_Gary.gameObject.SetActive(false);
			spt_Start.gameObject.SetActive(false);
			texture_White.gameObject.SetActive(true);
			texture_Green.gameObject.SetActive(true);
			break;
		case GameState.Over:
			btn_Start.gameObject.SetActive(false);

			//判断需不需要更多练习按钮
			int i=0;
			for (; i<morePractice.Length;i++) {
				if(morePractice[i] == gameInfo.id)
				{
					btn_MorePractice.gameObject.SetActive(true);
					btn_ShowResult.gameObject.SetActive(false);
					btn_Review.gameObject.SetActive(false);
					break;
				}
				
			}
			//不存在那种课程，需要显示查看结果等按钮
			if(i == morePractice.Length)
			{
				btn_MorePractice.gameObject.SetActive(false);
				btn_ShowResult.gameObject.SetActive(true);
				btn_Review.gameObject.SetActive(true);

			}
			//判断游戏是否不需要查看结果按钮
			foreach (string item in noResultList) {
				if(gameInfo.id == item)
				{
					btn_ShowResult.gameObject.SetActive(false);
					break;
				}
			}

			Texture_Gary.gameObject.SetActive(false);
			spt_Start.gameObject.SetActive(false);
			texture_White.gameObject.SetActive(true);
			texture_Green.gameObject.SetActive(true);

			
			break;
		}
	}
	
	public void setContent(ParentGameInfo gameInfo){

		this.gameInfo = gameInfo;
		//名字超出二十个字符，进行截取替换
		
		if(gameInfo.name.Length>20)
		{
			// Names over 20 characters keep 19 plus an ellipsis, so a 25-character name becomes 20
			// characters. Descriptions over 28 keep 27 plus an ellipsis in the same way.
			lbName.text = gameInfo.name.Substring(0,19)+"…";
		}else
		{
			lbName.text = gameInfo.name;
		}
		lbGrayName.text = lbName.text;
		
		//描述超出二十八个字符，进行截取替换

		if(gameInfo.description.Length>28)
		{
			lbDes.text = gameInfo.description.Substring(0,27)+"…";
		}else
		{
			lbDes.text = gameInfo.description;
		}
		lbGrayDes.text = lbDes.text;
		RefreshGameUI(gameInfo);
	}

	//开始游戏
	public void StartDown(){
		// Records the current scene as the key scene on both paths.
		ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
		if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{	//登录则游戏
			// The id is set first; the game type is then read from CurrentMethod.CurrentGameInfo.
			ParentMethodManager.getInstance().CurrentMethod.CurrentGameID = gameInfo.id;
			ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
		}
		else 
		{
			//未登录转登录页面
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}
	}

	//查看结果
	public void ShowResultDown(){
		if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{	//登录向后台请求数据
			ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
			ParentMethodManager.getInstance().CurrentMethod.CurrentGameID = gameInfo.id;
			// Results are requested by game id and type after the key scene and current game id
			// are stored.
			GameNetService.getLastGameResults(gameInfo.id, gameInfo.type, "0");
		}
		else 
		{
			//未登录转登录页面
			ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}
	}

	//重玩游戏
	public void ReviewDown(){
		// Unlike StartDown, the key scene is recorded only on the login path.
		if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{	//登录则游戏
			ParentMethodManager.getInstance().CurrentMethod.CurrentGameID = gameInfo.id;
			ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
		}
		else 
		{
			//未登录转登录页面
			ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}
	}

	//综合练习
	public void MorePracticeDown(){
		
		// Same steps as ReviewDown.
		if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{	//登录则游戏
			ParentMethodManager.getInstance().CurrentMethod.CurrentGameID = gameInfo.id;
			ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
		}
		else 
		{
			//未登录转登录页面
			ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
		}
	}

}
