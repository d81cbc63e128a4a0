/// <summary>
/// A game's state: 0 locked, 1 to start, 2 to continue, 3 to replay; NotExist when the method has no such game.
/// </summary>
public enum GameState
{
    Lock = 0,
    Start = 1,
    GoOn = 2,
    Over = 3,
    NotExist = 4
}

public class ParentGameInfo
{
    public string id;               //游戏ID
    public string type;             //游戏类型
    public string name;             //游戏名称
    public string url;              //(测试游戏显示的java访问地址，从资源在于的目录开始即测试文件目录，如：/r/animals/1/index.html)

    public string description;      //游戏描述
    public string pic;              //图片url
    /// <summary>
    /// The status codes are 1 to start, 2 to continue and 3 to replay.
    /// </summary>
    public GameState status;            //游戏状态，1：可开始，2：可继续，3：可再玩
    public string isFinish;        //是否完成
    public string dialogue_id;     //话题id
    public string isShowDialogue;   //是否展示话题，1：展示，0：不展示
    public string buttonMsg;


    /// <summary>
    /// True only when status is GameState.Start.
    /// </summary>
    public bool IsFirstTime
    {
        get
        {
            return this.status == GameState.Start;
        }
    }
}
