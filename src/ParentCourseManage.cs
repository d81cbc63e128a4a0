/*
 * Shared store for the parent-side course catalogues, the plan list and today's command list.
 * Quality, faster and goods courses come from the JSON keys "1", "2" and "3". Each is filed by the
 * static UIParentFirstPageManage.type: null goes to the BeforeSix collection, the matching type
 * goes to the all collection, and any other value drops the course. The current-course properties
 * use the same rule when reading, so type must have the same value at lookup as it had at load.
 * The current plan is looked up by currentPlanUuid in allPlans.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ParentCourseManage 
{
    public static ParentCourseManage instance = null;

    /// <summary>
    /// myCourse, relatesCourses, allMethod and allPlans are not created by the constructor and stay
    /// null until assigned. allPlans is assigned by InitAddPlansFromJson.
    /// </summary>
    public DictionaryList<string, ParentQualityCourse> myCourse;

    //精品课程
    public DictionaryList<string, ParentQualityCourse> allQualityCourse ;
    public DictionaryList<string, ParentQualityCourse> BeforeSixQualityCourse;
    public DictionaryList<string, ParentQualityCourse> relatesCourses ;

    public string currentCourseId;

    //当前的plan Id 
    public string currentPlanID;
    public string currentPlanUuid;

    /// <summary>
    /// allPlans is null until InitAddPlansFromJson runs. The key is currentPlanUuid, not
    /// currentPlanID.
    /// </summary>
    public ParentsPlan CurrentPlan
    {
        get
        {
            return allPlans.getValue(this.currentPlanUuid);
        }
    }

    //我的课程所属的方法训练
    public DictionaryList<string, ParentMethod> allMethod;
    // 所有的计划
    public DictionaryList<string, ParentsPlan> allPlans;
    public string currentMethodId;
    //范例课程

    public DictionaryList<string, ParentGoodsCourse> BeforeSixGoodsCourse;
    public DictionaryList<string, ParentGoodsCourse> allGoodsCourse;
    public string currentGoodsCourseId;

    //速成课程

    public DictionaryList<string, ParentFasterCourse> BeforeSixFasterCourse;
    public DictionaryList<string, ParentFasterCourse> allFasterCourse;

    public string currentFasterCourseId;

    /// <summary>
    /// Type "3" reads allGoodsCourse, null reads BeforeSixGoodsCourse, and any other type gives
    /// null.
    /// </summary>
    public ParentGoodsCourse currentGoodsCourse
    {
        get
        {
            
            if (UIParentFirstPageManage.type == "3")
            {
                return allGoodsCourse.getValue(currentGoodsCourseId);
            }
            else if(UIParentFirstPageManage.type == null)
            {
                return BeforeSixGoodsCourse.getValue(currentGoodsCourseId);
            }
            else
            {
                return null;
            }
            
        }
    }
 
    /// <summary>
    /// Type "2" reads allFasterCourse, null reads BeforeSixFasterCourse, and any other type gives
    /// null.
    /// </summary>
    public ParentFasterCourse currentFasterCourse
    {
        get
        {

            if (UIParentFirstPageManage.type == "2")
            {
                return allFasterCourse.getValue(currentFasterCourseId);
            }
            else if (UIParentFirstPageManage.type == null)
            {
                return BeforeSixFasterCourse.getValue(currentFasterCourseId);
            }
            else
            {
                return null;
            }

        }
    }




    public List<ParentTodayCommand> parentTodayCommandList;



    public float planListPositionChange = (float)0.0;
    public float myListPositionChange = (float)0.0;

    public bool currentPlanIsFinish;

    public int planEnter = 1;

    /// <summary>
    /// The Init methods recreate the BeforeSix collections if they become null, but they do not
    /// recreate the all collections.
    /// </summary>
    public ParentCourseManage()
    {
        allQualityCourse = new DictionaryList<string, ParentQualityCourse>();
        BeforeSixQualityCourse = new DictionaryList<string, ParentQualityCourse>();
        BeforeSixFasterCourse = new DictionaryList<string, ParentFasterCourse>();
        BeforeSixGoodsCourse = new DictionaryList<string, ParentGoodsCourse>();
        allFasterCourse = new DictionaryList<string, ParentFasterCourse>();
        allGoodsCourse = new DictionaryList<string, ParentGoodsCourse>();
    }
    public static ParentCourseManage GetInstance()
    {
        if (instance == null)
        {
            instance = new ParentCourseManage();
        }
        return instance;
    }
    
    //我的计划
    public void InitAddPlansFromJson(JsonData json) 
    {
        // Each call replaces the whole plan list, keyed by plan uuid. A currentPlanUuid from an
        // earlier load must still be in the new list for CurrentPlan to find it.
        allPlans = new DictionaryList<string, ParentsPlan>();


        int count = json.Count;
        for (int i = 0; i < count; i++)
        {
            ParentsPlan plan = new ParentsPlan();
            plan.InitMyCourseFromJson(json[i]);
            allPlans.Add(plan.uuid, plan);
        }

    }

    /// <summary>
    /// Null type reads BeforeSixQualityCourse and type "1" reads allQualityCourse. Any other type
    /// gives null.
    /// </summary>
    public ParentQualityCourse currentCourse
    {
        get
        {

            if (UIParentFirstPageManage.type == null)
            {
                return BeforeSixQualityCourse.getValue(currentCourseId);
            }
            else if (UIParentFirstPageManage.type == "1")
            {
                return allQualityCourse.getValue(currentCourseId);
            }
            else
            {
                return null;
            }


        }
    }


    //今日任务
    public void InitDataTodayCommandFromJson(JsonData json)
    {
        // The list held here is replaced with an empty one. The display strings go into
        // ParentTodayCommand's singleton list instead, with method titles first and test names
        // after them.
        parentTodayCommandList = new List<ParentTodayCommand>();
        int count = json.Count;

        ParentTodayCommand command = ParentTodayCommand.GetInstance();
        command.initTodayCommandFromJson(json);
        for (int i = 0; i < command.todayCommandMethod.Count; i++)
        {
            ParentTodayCommand.GetInstance().todayCommandShowList.Add(command.todayCommandMethod[i].title);
        }
        for (int i = 0; i < command.todayCommandTest.Count; i++)
        {
            ParentTodayCommand.GetInstance().todayCommandShowList.Add(command.todayCommandTest[i].name);
        }

    }






    //精品课程
    public void InitQualityCourseFromJson(JsonData json) 
    {

        if (BeforeSixQualityCourse == null)
        {
            BeforeSixQualityCourse = new DictionaryList<string, ParentQualityCourse>();
        }
        // Expects an array under key "1".
        JsonData qualityJson = json["1"];
        int count = qualityJson.Count;
        for (int i = 0; i < count; i++)
        {
            ParentQualityCourse courseData = new ParentQualityCourse();
            courseData.InitCourseFromJson(qualityJson[i]);
            // Only quality courses need showStatus to be exactly "true". Goods and faster courses
            // are filed whatever their showStatus.
            if (courseData.showStatus == "true")
            {
                if (UIParentFirstPageManage.type == null)
                {
                    BeforeSixQualityCourse.Add(courseData.id, courseData);
                }
                else if (UIParentFirstPageManage.type == "1")
                {
                    allQualityCourse.Add(courseData.id, courseData);
                }
            }
        }
    }

    //范例课程
    public void InitGoodsCourseFromJson(JsonData json)
    {
        if (BeforeSixGoodsCourse == null)
        {
            BeforeSixGoodsCourse = new DictionaryList<string, ParentGoodsCourse>();
        }
        // Goods courses come from key "3" and are filed only for type null or "3".
        JsonData qualityJson = json["3"];
        int count = qualityJson.Count;
        for (int i = 0; i < count; i++)
        {
            ParentGoodsCourse courseData = new ParentGoodsCourse();
            courseData.InitDataFromJson(qualityJson[i]);
            if (UIParentFirstPageManage.type == null)
            {
                BeforeSixGoodsCourse.Add(courseData.id, courseData);
            }
            else if (UIParentFirstPageManage.type == "3")
            {
                allGoodsCourse.Add(courseData.id, courseData);
            }
        }
    }


    //速成课程
    public void InitFasterCourseFromJson(JsonData json)
    {
        if (BeforeSixFasterCourse == null)
        {
            BeforeSixFasterCourse = new DictionaryList<string, ParentFasterCourse>();
        }
        // Faster courses come from key "2" and are filed only for type null or "2".
        JsonData qualityJson = json["2"];
        int count = qualityJson.Count;
        for (int i = 0; i < count; i++)
        {
            ParentFasterCourse courseData = new ParentFasterCourse();
            courseData.InitDataFromJson(qualityJson[i]);
            if (UIParentFirstPageManage.type == null)
            {
                BeforeSixFasterCourse.Add(courseData.id, courseData);
            }
            else if (UIParentFirstPageManage.type == "2")
            {
                allFasterCourse.Add(courseData.id, courseData);
            }
        }
    }

}
