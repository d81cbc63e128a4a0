/*
 * Holds one course record read from JSON, with an optional list of related courses built the same
 * way. A static instance is created lazily for shared use.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class ParentCourse 
{
    /// <summary>
    /// Public, so code outside GetInstance can also replace it.
    /// </summary>
    public static ParentCourse instance = null;


    public string id;
    public string titlePic;
    public string title;
    public string urlPic;
    public string url;
    public string detail;
    public string evaluateId;
    public string serviceName;
    public string ageGroup;
    public string type;
    public string status;
    public string urlType;
    public string showStatus;
    public string planId;


    public List<ParentCourse> relatedCourses; 
    /// <summary>
    /// Each course, including every related one, gets its own new ParentsPlan when it is
    /// constructed.
    /// </summary>
    public ParentsPlan plans = new ParentsPlan();
    public string[] methodList ;

    public ParentCourse() 
    {


    }

    public static ParentCourse GetInstance()
    {
        if (instance == null)
        {
            instance = new ParentCourse();
        }
        return instance;
    }



      public void InitCourseFromJson(JsonData json) 
      {
          // Fields read without a null check call ToString on the indexer result, so they must be
          // present and non-null in the JSON. Only url, serviceName and status fall back to an
          // empty string.
          id = json["id"].ToString();
          titlePic = json["titlePic"].ToString();
          title = json["title"].ToString();
          urlPic = json["urlPic"].ToString();
          url = json["url"] == null ? String.Empty : json["url"].ToString();
          detail = json["detail"].ToString();
          evaluateId = json["evaluateId"].ToString();
          serviceName = json["serviceName"] == null ? String.Empty : json["serviceName"].ToString();
          ageGroup = json["ageGroup"].ToString();
          type = json["type"].ToString();
          status = json["status"] == null ? String.Empty : json["status"].ToString();
          urlType = json["urlType"].ToString();
          showStatus = json["showStatus"].ToString();
      }

      public void InitRelatedCourese(JsonData json) 
      {
          // Expects a JSON array of course objects. The previous list is replaced, and the related
          // courses built here do not get their own related lists.
          int count = json.Count;

          relatedCourses = new List<ParentCourse>();


          for (int i = 0; i < count; i++)
          {
              ParentCourse course = new ParentCourse();
              course.InitCourseFromJson(json[i]);
              relatedCourses.Add(course);
          }


          
      }



}
