/*
 * Holds one quality course parsed from JSON, as a singleton or as separate instances, on top of
 * the fields inherited from CourseParent. InitCourseFromJson requires id, titlePic, title and
 * urlPic, and turns other missing fields into empty strings. firstDoQuestionSort becomes either a
 * split array or null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentQualityCourse : CourseParent
{
    public static ParentQualityCourse instance = null;
    public string url;
    public string detail;
    public string evaluateId;
    public string serviceName;
    public string ageGroup;
    public string urlType;
	public string[] firstDoQuestionSort = null;
	/// <summary>
	/// Not filled by InitCourseFromJson and is null until other code sets it.
	/// </summary>
	public List<ParentQualityCourse> relatedCourses;


    public static ParentQualityCourse GetInstance()
    {
        if (instance == null)
        {
            instance = new ParentQualityCourse();
        }
        return instance;
    }

    /// <summary>
    /// plans, methodList, showStatus's neighbour planId and relatedCourses are outside
    /// InitCourseFromJson; only showStatus among these is parsed.
    /// </summary>
    public ParentsPlan plans = new ParentsPlan();
    public string[] methodList;

    public string showStatus;
    public string planId;

    public void InitCourseFromJson(JsonData json)
    {
        // These four keys are read without a null check, unlike the optional ones below.
        id = json["id"].ToString();
        type = json["type"] == null ? string.Empty : json["type"].ToString();
        titlePic = json["titlePic"].ToString();
        title = json["title"].ToString();
        urlPic = json["urlPic"].ToString();
        url = json["url"] == null ? string.Empty : json["url"].ToString();
        detail = json["detail"] == null ? string.Empty : json["detail"].ToString();
        evaluateId = json["evaluateId"] == null ? string.Empty : json["evaluateId"].ToString();
        serviceName = json["serviceName"] == null ? string.Empty : json["serviceName"].ToString();
        ageGroup = json["ageGroup"] == null ? string.Empty : json["ageGroup"].ToString();
        status = json["status"] == null ? string.Empty : json["status"].ToString();

        urlType = json["urlType"] == null ? string.Empty : json["urlType"].ToString();
        showStatus = json["showStatus"] == null ? string.Empty : json["showStatus"].ToString();
        // "3,1,2" becomes {"3","1","2"}. A missing or empty value sets null, so readers must check
        // for null before using the array.
        if (json["firstDoQuestionSort"] != null && json["firstDoQuestionSort"].ToString() != string.Empty)
        {
            firstDoQuestionSort = json["firstDoQuestionSort"].ToString().Split(',');
        }
        else
        {
            firstDoQuestionSort = null;
        }
    }
}
