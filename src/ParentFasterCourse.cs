using UnityEngine;
using System;
using LitJson;
public class ParentFasterCourse : CourseParent
{
    /// <summary>
    /// This is an instance field, not a static one, so each object keeps its own cached copy.
    /// </summary>
    public ParentFasterCourse instance;
    public ParentFasterCourse() 
    {

    }

    public ParentFasterCourse GetInstance()
    {
        if (instance == null)
        {
            instance = new ParentFasterCourse();
        }
        return instance;
    }
    
    /// <summary>
    /// Only type is required; every other missing field becomes an empty string.
    /// </summary>
    public void InitDataFromJson(JsonData json) 
    {
        id = json["id"] == null ? String.Empty : json["id"].ToString();
        title = json["title"] == null ? String.Empty : json["title"].ToString();
        titlePic = json["titlePic"] == null ? String.Empty : json["titlePic"].ToString();
        url = json["url"] == null ? String.Empty : json["url"].ToString();
        status = json["status"] == null ? String.Empty : json["status"].ToString();
        type = json["type"].ToString();
        showStatus = json["showStatus"] == null ? String.Empty : json["showStatus"].ToString();
        urlPic = json["urlPic"] == null ? String.Empty : json["urlPic"].ToString();
    }
    

}
