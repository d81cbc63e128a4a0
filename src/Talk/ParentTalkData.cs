/*
 * Data holders for talks. ParentTalkBaseData reads a talk's id, title and dialogue file path from
 * JSON, using empty strings for null values, and ParentTalkChoiseItem carries one choice's picture
 * URL, text and node id.
 */
using LitJson;
using UnityEngine;
namespace Talk{
public class ParentTalkBaseData
{

	public string id;
	public string title;
	public string talkCsvFileUrl; //剧本所在远程数据文件路径
	public ParentTalkBaseData ()
	{

	}

	public void GetInfroFromJson(JsonData json)
	{
		id=json["id"]==null?string.Empty:json["id"].ToString();
		title=json["title"]==null?string.Empty:json["title"].ToString();
		talkCsvFileUrl = json["dialogue_path"]==null?string.Empty:json["dialogue_path"].ToString();
	}

}

public class ParentTalkChoiseItem{

	public string picUrl;
	public string content;
	public string nodeId;

	public ParentTalkChoiseItem(){
			
	}
}
}
