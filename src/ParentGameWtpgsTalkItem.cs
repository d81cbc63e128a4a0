using UnityEngine;

//问题抛给谁 聊天item
public class ParentGameWtpgsTalkItem 
{
    public int talkType;//对话类型 0 表示宝宝，【1，2】表示家长
    public string content;//对话内容
    public int expressionID;//表情ID

    public ParentGameWtpgsTalkItem() { }
}
