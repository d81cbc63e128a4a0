/*
 * Reads a goods course from JSON. Its demoClass string is split into a heading and a keyed list of
 * description and detail pairs, and its methodIds field is split into a list of method ids.
 */
using UnityEngine;
using System;
using LitJson;
/// <summary>
/// 自助计划  
/// </summary>
public class ParentGoodsCourse : CourseParent
{

    public string copingStrategies;
    public string demoClass;
    public string sceneRec;
    public string[] strs;
    public string[] methodIDList;
    public DictionaryList<string, ParentSimulateClassInfo> demoClassList;





    public ParentGoodsCourse ()
	{

	}

    public void InitDataFromJson(JsonData json) 
    {
      id = json["id"] == null ? String.Empty : json["id"].ToString();
      titlePic = json["titlePic"] == null ? String.Empty : json["titlePic"].ToString();
      title = json["title"] == null ? String.Empty : json["title"].ToString();
      status = json["status"] == null ? String.Empty : json["status"].ToString();
      // type is the only field read without a null check.
      type = json["type"].ToString();
      copingStrategies = json["copingStrategies"] == null ? String.Empty : json["copingStrategies"].ToString();
      showStatus = json["showStatus"] == null ? String.Empty : json["showStatus"].ToString();
      urlPic = json["urlPic"] == null ? String.Empty : json["urlPic"].ToString();

      // A null demoClass leaves the heading and the list null. An empty string gives an empty
      // heading and an empty list. Otherwise "Intro||A&a|B&b" gives the heading "Intro" and
      // entries "0" = (A, a) and "1" = (B, b). The non-empty case needs text on both sides of "||"
      // and an & in every entry.
      if (json["demoClass"] == null)
      {
          demoClass = null;
          demoClassList = null;
      }
      else if (json["demoClass"].ToString() != String.Empty)
      {
          string[] tempStr = json["demoClass"].ToString().Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
          demoClass = tempStr[0];
          string[] tempClass = tempStr[1].Split('|');
          if (tempClass.Length > 0)
          {
              demoClassList = new DictionaryList<string, ParentSimulateClassInfo>();
              for (int i = 0; i < tempClass.Length; i++)
              {
                  string[] tempDes = tempClass[i].Split('&');
                  ParentSimulateClassInfo sInfo = new ParentSimulateClassInfo();
                  sInfo.des = tempDes[0];
                  sInfo.detail = tempDes[1];
                  // Keys are the entry positions as strings, starting at "0".
                  demoClassList.Add(i + string.Empty, sInfo);
              }

          }
      }
      else
      {
          demoClass = String.Empty;
          demoClassList = new DictionaryList<string, ParentSimulateClassInfo>();
      }
      

      sceneRec = json["sceneRec"] == null ? String.Empty : json["sceneRec"].ToString();
      // When methodIds is null, methodIDList keeps its current value. Empty entries are dropped,
      // so "3,,5," gives ["3", "5"].
      if (json["methodIds"] == null)
      {
      }
      else
      {
          methodIDList = json["methodIds"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
      }



    }
}
