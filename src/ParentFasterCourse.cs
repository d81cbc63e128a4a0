/*
 * Reads a faster course from JSON into the shared CourseParent fields. Missing keys and null
 * values fall back to an empty string.
 */
using UnityEngine;
using System;
using LitJson;
public class ParentFasterCourse : CourseParent
{
    /// <summary>
    /// An instance field, not static, so each object lazily creates and keeps its own separate
    /// GetInstance result.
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
    
    public void InitDataFromJson(JsonData json) 
    {
        // Each field checks both that the key is present and that its value is not null. type is
        // the only field read without a check, so it must be present and non-null.
        id = !json.Keys.Contains("id") || json["id"] == null ? String.Empty : json["id"].ToString();
        title = !json.Keys.Contains("title") || json["title"] == null ? String.Empty : json["title"].ToString();
        titlePic = !json.Keys.Contains("titlePic") || json["titlePic"] == null ? String.Empty : json["titlePic"].ToString();
        url = !json.Keys.Contains("url") || json["url"] == null ? String.Empty : json["url"].ToString();
        status = !json.Keys.Contains("status") || json["status"] == null ? String.Empty : json["status"].ToString();
        type = json["type"].ToString();
        showStatus = !json.Keys.Contains("showStatus") || json["showStatus"] == null ? String.Empty : json["showStatus"].ToString();
        urlPic = !json.Keys.Contains("urlPic") || json["urlPic"] == null ? String.Empty : json["urlPic"].ToString();
    }
    

}
