/*
 * Builds the training courses and their games, and maps saved progress onto them.
 * ParentTrainingManager is a lazily created singleton: initTrainingList loads game descriptions
 * from a CSV table and then builds the trainings from TrainData. Each ParentTraining lists its
 * games in order and links each one to its description. freshProgress and freshProgress1 first
 * lock everything, then mark the recorded games Over and open the next playable game, which
 * initGameIsFirstTimeEnter later detects through GameState.Start. ParentTraining tracks the active
 * game by index, kept in step with CurrentGameID.
 */
using System;
using UnityEngine;
using LitJson;

public class ParentTrainingGameInfo{

	public string gameId;
	public string gameName;
	public string gameDes;

	public ParentTrainingGameInfo()
	{}
}

public class ParentTrainingGame{

	public string gameId;
	public int gameIndex;
	public GameState gameState;
	public ParentTrainingGameInfo info;
	//记忆当前进入游戏时的状态，退出游戏时重新赋值。
	public bool isFirstTime = false; 
	public ParentTrainingGame(){}
}

public class ParentTraining{

	public string trainingID;
	public string trainingName;
	public int trainingState;
	public DictionaryList<string,ParentTrainingGame> gameList;
	public int currentGameIndex;
	private string currentGameID;
	public string CurrentGameID
	{
		get{ return currentGameID; }
		set
		{
			currentGameID = value;
			// Setting the id also moves currentGameIndex to that id's position in gameList, so
			// CurrentGame and nextGame follow it; gameList must already exist.
			currentGameIndex = gameList.keyList.IndexOf (currentGameID);
		}
	}

	public ParentTrainingGame CurrentGame
	{
		get
		{ 
			if (gameList!=null) {
				return gameList.getValueByIndex (currentGameIndex);
			} 
			else {
				return null;
			}
		}
	}

	public void nextGame(){
		if (!isLastGame ()) {
			currentGameIndex++;
		}

	}

	public bool isLastGame()
	{
		// With 3 games, index 2 or beyond counts as last, and nextGame then leaves the index where
		// it is.
		if(currentGameIndex >= gameList.Length()-1)
			return true;
		return false;
	}
	/// <summary>
	/// data is a "_"-separated id list such as "5_6_7", which gives games 5, 6 and 7 at indexes 0
	/// to 2. Each game's info comes from the manager's gameInfoAllList, so the game table must be
	/// loaded before this runs.
	/// </summary>
	public void initGameList(string data)
	{
		gameList = new DictionaryList<string, ParentTrainingGame>();
		string[] gameIdlists=data.Split(new char[]{'_'});
		for(int i=0;i<gameIdlists.Length;i++)
		{
			string id=gameIdlists[i];
			ParentTrainingGame g = new ParentTrainingGame();
			g.gameId = id;
			g.gameIndex = i;
			g.info = ParentTrainingManager.getInstance().gameInfoAllList.getValue(g.gameId);
			gameList.Add(g.gameId,g);
		}
	}
}

public class ParentTrainingManager {
	/// <summary>
	/// A training's state, as trainingState holds it: 0 locked, 1 to start, 2 to go on, 3 to start again.
	/// </summary>
	public enum TrainStateType
	{
		Lock = 0,
		NeedStart = 1,
		NeedGo = 2,
		NeedStartAgain = 3
	}

	/// <summary>
	/// Trainings are separated by "#", each written "id:name:state:games" with "_"-separated game
	/// ids; the first entry gives training 1 with state 1 and games 1 and 2.
	/// </summary>
	public static string TrainData = "1:偷懒大师:1:1_2#2:叫醒耳朵:1:3_4#3:说话之道:1:5_6_7#4:谈判专家:0:8";


	private static ParentTrainingManager instance;
	public DictionaryList<string,ParentTraining> trainingList;
	public DictionaryList<string, ParentTrainingGameInfo> gameInfoAllList; //key gameid 
	public bool isInited = false;

	//最后一次完成的训练ID 游戏 ID 训练序号，训练 ID 索引
	public string lastTrainingID;
	public int lastTrainingIndex;
	public string lastGameID;
	public int lastGameIndex;

	public ParentTrainingManager()
	{
		Debug.Log ("ParentTrainingManager..............init");
	}

	public static ParentTrainingManager getInstance()
	{
		if (instance == null) {
			instance = new ParentTrainingManager ();
		}
		return instance;
	}
	public void initTrainingList()
	{
		// Runs only once. gameInfoAllList is filled before the trainings are built because
		// initGameList reads it. Each CSV row is "id,name,description" split on commas, so none of
		// those fields can contain a comma.
		if (!isInited) {
			isInited = true;
			// gameInfo 
			gameInfoAllList = new DictionaryList<string, ParentTrainingGameInfo>();
			string[] rows = CvsFileUtil.getDataFromCvs("游戏_列表");
			foreach (string row in rows) {
				ParentTrainingGameInfo g = new ParentTrainingGameInfo ();
				string[] rls = row.Split (new char[]{ ',' });
				g.gameId = rls [0];
				g.gameName = rls [1];
				g.gameDes = rls [2];
				gameInfoAllList.Add (g.gameId, g);
			}

			trainingList = new DictionaryList<string, ParentTraining>();
			string[] trainings = TrainData.Split (new char[]{'#'});
			foreach (string s in trainings) {
				ParentTraining training = new ParentTraining ();
				string[] d = s.Split (new char[]{ ':' });
				training.trainingID = d [0];
				training.trainingName = d [1];
				training.trainingState = int.Parse (d [2]);
				training.initGameList (d [3]);
				trainingList.Add (training.trainingID, training);
			}
		}
	}

	/// <summary>
	/// isFirstTime becomes true only for games currently in GameState.Start, which are the ones the
	/// last progress refresh opened.
	/// </summary>
	public void initGameIsFirstTimeEnter()
	{
		foreach (string s in trainingList.keyList){
			ParentTraining t = trainingList.getValue(s);
			foreach (string s1 in t.gameList.keyList) {
				ParentTrainingGame g = t.gameList.getValue (s1);
				if (g.gameState == GameState.Start) {
					g.isFirstTime = true; 
				}else{
					g.isFirstTime = false;
				}
			}
		}
	}

	//清除训练进度
	public void clearTrainingProgress()
	{
		// Sets every training to state 0 (Lock) and every game to Lock.
		for (int i = 0; i < trainingList.Length (); i++) {
			ParentTraining t = trainingList.getValueByIndex (i);
			t.trainingState = 0;
			for (int k = 0; k < t.gameList.Length (); k++) {
				ParentTrainingGame g = t.gameList.getValueByIndex (k);
				g.gameState = GameState.Lock;
			}

		}
	}

	/// <summary>
	/// 重新赋值游戏关卡信息
	/// </summary>
	public void freshProgress1(JsonData args)
	{
		clearTrainingProgress ();

		lastTrainingID = "1";
		//第一关
		lastGameID  = trainingList.getValue (lastTrainingID).gameList.getValueByIndex (0).gameId;
		lastTrainingIndex = -1;
		lastGameIndex = -1;

		// Records are read in order, and the last one decides lastTrainingID and lastGameID. With
		// no records the defaults stand: index -1 is below the last index of training 1, so the
		// else branch opens training 1's first game.
		for (int i = 0; i < args.Count; i++) {
			JsonData d = args [i];
			Debug.Log (d ["lesson"] + ":" + d ["game"]);
			string tid = d ["lesson"].ToString ();
			string gid = d ["game"].ToString ();
			lastTrainingID = tid;
			lastTrainingIndex = trainingList.keyList.IndexOf (lastTrainingID);
			lastGameID = gid;
			lastGameIndex = trainingList.getValue (tid).gameList.keyList.IndexOf (lastGameID);
			trainingList.getValue (tid).trainingState = 1; 
			//进入开启状态，可以进到此训练
			trainingList.getValue (tid).gameList.getValue (gid).gameState = GameState.Over;
		}
		//表示本训练 已经做完了
		if (lastGameIndex >= trainingList.getValue (lastTrainingID).gameList.Length () - 1) {
			//判断是不是全部做完
			if (lastTrainingIndex >= trainingList.Length () - 1) {
				Debug.Log ("全部训练完毕");
			} else {
				// The last recorded game finished its training, so the next training in list order
				// is opened at its first game.
				trainingList.getValueByIndex (lastTrainingIndex+1).trainingState = 1;
				trainingList.getValueByIndex (lastTrainingIndex+1).gameList.getValueByIndex (0).gameState = GameState.Start;
			}
		} else {
			//开启下一关：当前训练
			trainingList.getValue (lastTrainingID).trainingState = 1;
			// Otherwise the game after the last recorded one is opened; a record for training 3,
			// game 5 opens game 6.
			trainingList.getValue (lastTrainingID).gameList.getValueByIndex (lastGameIndex + 1).gameState = GameState.Start;
		}
	
	}

	#region 重新赋值游戏关卡信息

	/// <summary>
	/// Unlike freshProgress1, this marks every recorded game Over wherever it falls and skips
	/// records naming a game outside that training's list. It then gives every training state 1 and
	/// opens its first game that is still locked. For training 3 with games 5, 6 and 7 and a record
	/// for game 5, game 6 becomes Start and game 7 stays Lock; a training whose games are all Over
	/// opens nothing.
	/// </summary>
	public void freshProgress(JsonData args)
	{
		clearTrainingProgress ();
		for (int i = 0; i < args.Count; i++) {
			JsonData d = args [i];
			Debug.Log (d ["lesson"] + ":" + d ["game"]);
			string tid = d ["lesson"].ToString ();
			string gid = d ["game"].ToString ();

			if (trainingList.getValue (tid).gameList.ContainsKey(gid)) {
				trainingList.getValue (tid).gameList.getValue (gid).gameState = GameState.Over;
			}
		}
		for (int i = 0; i < trainingList.Length (); i++) {
			ParentTraining training = trainingList.getValueByIndex (i);
			training.trainingState = 1;
			for (int k = 0; k < training.gameList.Length (); k++) {
				ParentTrainingGame game = training.gameList.getValueByIndex (k);
				if (game.gameState == GameState.Lock) {
					game.gameState = GameState.Start;
					break;
				}
			}

		}
	}

	#endregion

	ParentTraining currentTraining;
	/// <summary>
	/// Gets or sets the current training.
	/// </summary>
	/// <value>The current training.</value>
	public ParentTraining CurrentTraining
	{
		get{ return currentTraining; }
		set{ currentTraining = value; }
	}
}
