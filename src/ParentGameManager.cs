/*
 * Launches the games of the current method as a shared singleton. startNextGameInMethod either
 * returns to the saved key scene after the last game or moves the method to its next game. It then
 * hands that game's type to startGameByID. startGameByID records the return scene, makes a new
 * serial id, logs the start and switches to the scene for that game number. Some games first set
 * up state in their own manager.
 */
using UnityEngine;

/// <summary>
/// 游戏 控制
/// </summary>
public class ParentGameManager
{
    private static ParentGameManager instance;
    public DictionaryList<int, int[]> GameTreeInfo;
    /// <summary>
    /// Replaced on every startGameByID call, before LogRecord.gameStartLog runs.
    /// </summary>
    public string gameSerialid;

    public ParentGameManager()
    {

    }

    public static ParentGameManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentGameManager();
        }
        return instance;

    }


    ///开始当前方案的下一个游戏
    public void startNextGameInMethod()
    {

        if (ParentMethodManager.getInstance().CurrentMethod.isLastGame())
        {
            ParentScenesManager.getInstance().backToLastKeyScene();
        }
        else
        {
            ParentMethodManager.getInstance().CurrentMethod.nextGame();
            // The dispatch key is the game's type, not its id.
            startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);

        }


    }


    public void startGameByID(string gameID)
    {

        Debug.Log("++++++++++++++startGameByID gameID:" + gameID);


        // The currently loaded level becomes the key scene unless isInNotBackList excludes it.
        // backToLastKeyScene in startNextGameInMethod later returns there after the method's last
        // game.
        ParentScenesManager.getInstance().popStillScene(ParentScenesManager.Scene_MethodDetail, false);
        if (!ParentScenesManager.getInstance().isInNotBackList(Application.loadedLevelName))
        {
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
        }
        gameSerialid = generateSerialid(gameID);
        LogRecord.gameStartLog();

        // Only games 1, 2, 3, 5 and 6 report GameBegin. An unknown id still gets a serial id and a
        // start log but changes no scene.
        if (gameID == "1")
        {
            UmengAnalysis.instance.GameBegin(gameID);
            startGameFmfl();
        }
        else if (gameID == "2")         //游戏
        {
            UmengAnalysis.instance.GameBegin(gameID);
            startGameWtpgs();
        }
        else if (gameID == "3")            //游戏
        {
            UmengAnalysis.instance.GameBegin(gameID);
            startGameXlal();
        }
        else if (gameID == "4")            //游戏
        {
            startGameTxy();
        }
        else if (gameID == "5")            //游戏
        {
            UmengAnalysis.instance.GameBegin(gameID);
            startGameRnl();
        }
        else if (gameID == "6")             //游戏
        {
            UmengAnalysis.instance.GameBegin(gameID);
            startGameWxx();
        }
        else if (gameID == "7")             //游戏
        {
            startGameGsbl();
        }
        else if (gameID == "8")             //游戏
        {
            startGameTalkList();
        }
        else if (gameID == "9")             //游戏
        {
            startGameTalk();
        }



    }


    public void startGameFmfl()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlx);
    }

    public void startGameWtpgs()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsIntro);
    }

    public void startGameXlal()
    {
        // Difficulty is reset to 1 on every start.
        ParentGameXnalManager.getInstance().difficulty = 1;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnal);

    }

    public void startGameTxy()
    {
        // On a first start, talkID is set to "1" and the scene list is fetched over the network
        // using the game's id. Any other status opens the list scene directly.
        if (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.status == GameState.Start)
        {
            ParentGameTxyManager.getInstance().talkID = "1";
            GameNetService.getTxySceneList(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
            
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxyList);
        }
    }

    public void startGameRnl()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameRnl);

    }

    public void startGameWxx()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWxxIntro);

    }

    public void startGameGsbl()
    {
        // A first entry restarts at index 0 and takes the first easy-mode item, or null if the
        // list is not loaded, then opens the easy scene. A later entry opens the list scene.
        ParentGameGsblManager.getInstance().isFirstIn = (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.status == GameState.Start);
        if (ParentGameGsblManager.getInstance().isFirstIn)
        {
            ParentGameGsblManager.getInstance().currentIndex = 0;
            if (ParentGameGsblManager.getInstance().easyModeList != null)
            {
                ParentGameGsblManager.getInstance().currentItem = ParentGameGsblManager.getInstance().easyModeList.getValueByIndex(ParentGameGsblManager.getInstance().currentIndex);
            }
            else
            {
                ParentGameGsblManager.getInstance().currentItem = null;
            }
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblEasy);
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblList);

        }
    }


    public void startGameTalkList()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkList);

    }

    public void startGameTalk() 
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkListNew);
    }

    public string generateSerialid(string gameID)
    {
        // Joins userID, gameID, a 17-digit local timestamp down to milliseconds, and a random
        // number with underscores. Unity's integer Random.Range excludes the maximum, so the
        // number is 10000 to 99998.
        return ParentUser.getInstance().userID + "_" + gameID + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Random.Range(10000, 99999);
    }
}
