using UnityEngine;

/// <summary>
/// One line shown in the chat; talkType picks the child or parent side.
/// </summary>
public class ParentGameTxyTalkItem
{
    public int talkType;//对话类型 0 表示宝宝，【1，2】表示家长
    public string content;//对话内容
    public int expressionID;//表情ID

    public ParentGameTxyTalkItem() { }
}
