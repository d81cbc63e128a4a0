/*
 * Plain data holder for one chat entry: its text, a type code, an image URL and a figure number.
 */
using UnityEngine;

/// <summary>
/// 聊天内容基类
/// </summary>
public class TalkBase{

    public string content;
    public int type;
    public string imageURL;
    public int figure;

    public TalkBase(string content,int type,string imageURL,int figure)
    {
        this.content = content;
        this.type = type;
        this.imageURL = imageURL;
        this.figure = figure;
    }
	
}
