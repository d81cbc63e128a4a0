/*
 * One training row. setContent stores the training, then sets the background sprite from its ID
 * and the go button's sprite from its state. gotoTrain acts for any state other than Lock: it
 * makes this the current training, reports it to UmengAnalysis and opens the training info scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentTrainingItem : MonoBehaviour {

    public UISprite ItemBg;
    public UISprite ItemBtnGo;

    private ParentTraining trainingData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setContent(ParentTraining training)
    {
        trainingData = training;
        setTrainingID(training.trainingID);
        setTrainingState(training.trainingState);
    }

    private void setTrainingID(string id)
    {
        // Both setters read trainingData rather than their parameters, so setContent must store it
        // before calling them.
        ItemBg.spriteName = getTrainSpriteBgBy(trainingData.trainingID);
    }
    private void setTrainingState(int state)
    {
        ItemBtnGo.gameObject.GetComponent<UISprite>().spriteName = getTrainStateSpriteBy(trainingData.trainingState);
        ItemBtnGo.gameObject.GetComponent<UIButton>().normalSprite = getTrainStateSpriteBy(trainingData.trainingState);
    }

    private string getTrainSpriteBgBy(string id)
    {
        return "课程-" + id;
    }
    private string getTrainStateSpriteBy(int state)
    {
        // Rebuilt on every call, it maps four state values to sprite names. A state outside those
        // four makes the lookup throw KeyNotFoundException.
        Dictionary<int, string> trainStateDict = new Dictionary<int, string>();
        trainStateDict.Add((int)ParentTrainingManager.TrainStateType.Lock, "课程锁定图标");
        trainStateDict.Add((int)ParentTrainingManager.TrainStateType.NeedStart, "开始课程图标");
        trainStateDict.Add((int)ParentTrainingManager.TrainStateType.NeedGo, "继续课程图标");
        trainStateDict.Add((int)ParentTrainingManager.TrainStateType.NeedStartAgain, "重做课程图标");
        return trainStateDict[state];
    }

    public void gotoTrain()
    {
        print("gotoTrain");
        if (trainingData.trainingState != (int)ParentTrainingManager.TrainStateType.Lock)
        {
            ParentTrainingManager.getInstance().CurrentTraining = trainingData;
            UmengAnalysis.instance.GameDayEnter(trainingData.trainingID);
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
        }
    }
}
