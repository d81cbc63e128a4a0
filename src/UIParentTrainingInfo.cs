/*
 * Shows the current training: its text and index sprites, its picture, one info texture and its
 * game list. Awake initialises the training list and the first-time flags and caches the info
 * textures. Start reports the scene as loaded, fills the UI and listens for event "100", whose
 * argument picks which game result scene to open.
 */
using UnityEngine;

public class UIParentTrainingInfo : MonoBehaviour {

    public UISprite spriteTrainingText;
    public UISprite spriteIndex;

    public GameObject goInfo;

    public UIPanel panelGames;
    public GameObject gameItemPrefab;

    UITexture[] infoTextures;
    public UITexture infoPicBg;
   

    void Awake()
    {
        ParentTrainingManager.getInstance().initTrainingList();
        ParentTrainingManager.getInstance().initGameIsFirstTimeEnter();

        // Cached once, so the child order returned here decides which texture refreshInfo shows
        // for each training ID.
        infoTextures = goInfo.GetComponentsInChildren<UITexture>();

    }
    // Use this for initialization
    void Start()
    {
        ParentScenesManager.getInstance().SceneLoaded();
        refreshUI();

        ParentEventManager.Instance.AddEvent("100", gameResultReturn);
       
    }

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("100", gameResultReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void refreshUI()
    {
        refreshInfo();
        refreshList();
    }

    void refreshInfo()
    {
        spriteTrainingText.spriteName = "课程文字-" + ParentTrainingManager.getInstance().CurrentTraining.trainingID;
        spriteIndex.spriteName = "课程小标-" + ParentTrainingManager.getInstance().CurrentTraining.trainingID;

        infoPicBg.mainTexture = Resources.Load("daypic/课程图片-" + ParentTrainingManager.getInstance().CurrentTraining.trainingID, typeof(Texture2D)) as Texture2D;

        foreach (UITexture ut in infoTextures)
        {
            ut.gameObject.SetActive(false);
        }
        // trainingID is read as a 1-based number: ID "1" shows infoTextures[0] and the rest stay
        // hidden. A non-numeric ID makes Parse throw, and one above the texture count is out of
        // range.
        infoTextures[int.Parse(ParentTrainingManager.getInstance().CurrentTraining.trainingID) - 1].gameObject.SetActive(true);
    }


    void refreshList()
    {
        DictionaryList<string, ParentTrainingGame> gameList = ParentTrainingManager.getInstance().CurrentTraining.gameList;

        for (int i = 0; i < gameList.Length(); i++)
        {
            ParentTrainingGame data = gameList.getValueByIndex(i);
            UIParentGameItem itemConponent = NGUITools.AddChild(panelGames.gameObject, gameItemPrefab).GetComponent<UIParentGameItem>();
            itemConponent.setContent(new ParentGameInfo { id = data.gameId, name = data.info.gameName, description = data.info.gameDes, status = data.gameState });

            Vector3 y = itemConponent.transform.localPosition;
            // Game items sit at a fixed x of 68 and step down from 0 by the sprite height plus 15
            // per index.
            itemConponent.transform.localPosition = new Vector3(68,
                    0 - (itemConponent.GetComponent<UISprite>().height + 15) * i,
                    y.z);
        }
    }

    public void btnGoDown()
    {
        print("gogogo");
    }

    /// <summary>
    /// Arguments "1" to "5" each open a different game result scene. "3" also sets the difficulty
    /// to 2 first, and any other value is ignored.
    /// </summary>
    private void gameResultReturn(string strEvent, string args)
    {
        if (args == "1")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlxResult);
        }
        else if (args == "2")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsResult);
        }
        else if (args == "3")
        {
            ParentGameXnalManager.getInstance().difficulty = 2;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnalResult);
        }
        else if (args == "4")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxyResult);
        }
        else if (args == "5")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameRnlResult);
        }
    }
}
