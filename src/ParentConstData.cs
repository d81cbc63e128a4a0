/*
 * Groups string constants into two nested classes. RtnCode holds the server return codes and a
 * lazily built lookup from code to display text. EventNames holds the string identifiers that
 * event senders and listeners use to match each other. The values are plain numeric strings, and
 * code elsewhere compares them by value.
 */
using System.Collections.Generic;
using System;
/// <summary>
///系统常量引用
/// </summary>
public  class ParentConstData  
{



     /// <summary>
    /// RtnCode  系统错误代码
    /// </summary>
     public class RtnCode
     {

         /// <summary>
         /// SUCCESS is not in CODE_DES, so GetErrorDesByCode returns the 999999 text for it.
         /// </summary>
         public const string SUCCESS = "100000";                             //成功
         public const string FAIL = "100001";                                //失败
         public const string USER_NOT_EXIST = "100002";                      //用户不存在
         public const string TASK_NOT_EXIST = "100003";                      //任务卡不存在
         public const string USER_PWD_ERROR = "100004";                      //账号或者密码错误
         public const string USER_YZM_ERROR = "100005";                      //验证码错误
         public const string PLAN_DY_ERROR_THREEISDO = "100012";
         public const string PLAN_DY_ERROR_PLANISDO = "100011";

         /// <summary>
         /// Format is code:text entries joined by |. Parsing splits on | and then on :, so a text
         /// must not contain either character. The 999999 entry must stay because it is the
         /// fallback. A repeated code would make Dictionary.Add throw while the table is built.
         /// </summary>
         public const string CODE_DES = "100001:接口调用失败|100002:用户不存在|100003:任务卡不存在" +
          "|100004:账号或者密码错误|100005:验证码错误" +
          "|900001:系统异常|999999:其他错误";

         /// <summary>
         /// Stays null until the first GetErrorDesByCode call. It is public, so if anything assigns
         /// it first, the parse is skipped and that dictionary is used instead.
         /// </summary>
         public static Dictionary<string, string> CodeDesPair = null;


         /// <summary>
         /// The code-to-text table is parsed lazily on first use. A code not listed in CODE_DES
         /// gets the text of 999999.
         /// </summary>
         public static string GetErrorDesByCode(string code)
         {
             if (CodeDesPair == null)
             {
                 CodeDesPair = new Dictionary<string, string>();
                 string[] strs = CODE_DES.Split('|');
                 foreach (string str in strs)
                 {
                     UnityEngine.Debug.Log(str);
                     string[] pairs = str.Split(':');
                     CodeDesPair.Add(pairs[0], pairs[1]);
                 }

             }
             // For example, "100004" returns its own text, while "100000" or "123" returns the
             // text listed for 999999.
             return CodeDesPair.ContainsKey(code) ? CodeDesPair[code] : CodeDesPair["999999"];

         }


     }

     /// <summary>
     /// Event identifiers are compared as strings, so each needs a value of its own.
     /// </summary>
     public class EventNames
     {

         #region 数据接口通信
         /// <summary>
         /// Codes 1 to 20 are the data-interface events. ERROR_PSW breaks the sequence with 501.
         /// </summary>
         public const string PROBLEMLIST = "1";
         public const string AUTOLOGIN = "2";                          //自动登录
         public const string USERINFO_GET = "3";                          //获取用户信息
         public const string USERINFO_UPDATE = "4";                          //更新用户信息
         public const string USERLOGIN = "5";                          //用户登录
         public const string USERSMSSEND = "6";                          //发送短信
         public const string ERROR_PSW = "501";                          //账号或密码错误
         public const string TESTLIST = "7";                          //测试题目列表
         public const string TESTRESULT = "8";
         public const string TALKRESULT = "9";                          //话题结果
         public const string USERPWD_UPDATE = "10";
         public const string USERPWD_FIND = "11";                        //找回密码
         public const string TASK_GET = "12";                        //获取任务卡列表
         public const string TASK_FINISH = "13";                     //完成任务卡
         public const string TRAINING_PROGRESS_GET = "14";           //获取训练做报表数据
         public const string TODAYTEST = "15";                       //今日方案
         public const string SCHEDULELIST = "16";                    //日常方案列表

         public const string CLIENT_UPDATE = "17";               //客户端版本更新
         public const string METHODLIST = "18";                  //方法列表         
         public const string GAMELIST = "19";                    //游戏列表

         public const string SUBSCRIPTIONLIST = "20";  //课程列表


         //////////////////////////////////////////////Game Events ///////////////////////////////////////////////////////////////

         /***************************************************GameID*********************************************************************/
         public const string GAME_RESULT_REVIEW = "100";         //90% 更新结果上传到服务器(公共)

         /// <summary>
         /// GAME6_RESULT is 107 and GAME6_CONTENT is 108, outside the 201 to 206 content block. Do
         /// not assume that a number range tells a result event from a content event.
         /// </summary>
         public const string GAME1_RESULT = "101";         //90% 更新结果上传到服务器
         public const string GAME2_RESULT = "102";         //90% 更新结果上传到服务器
         public const string GAME3_RESULT = "103";         //90%
         public const string GAME4_RESULT = "104";         //90% 更新结果上传到服务器
         public const string GAME5_RESULT = "105";         //90% 更新结果上传到服务器

         public const string GAME4_SCENELIST = "106";      //90% 情景列表

         public const string GAME6_RESULT = "107";        //Game6Manage 更新结果上传到服务器
         public const string GAME6_CONTENT = "108";        //90% 作业详情
         public const string GAME7_LIST = "109";        //解压游戏列表

         public const string GAME1_CONTENT = "201";        //game1 内容
         public const string GAME2_CONTENT = "202";        //game2 内容
         public const string GAME3_CONTENT = "203";        //game3 内容
         public const string GAME3_WORDLIST = "204";        //game3 词汇列表
         public const string GAME4_CONTENT = "205";        //僵尸先生 内容
         public const string GAME5_CONTENT = "206";        //game5 内容

         /// <summary>
         /// Game 7's speech and recording events take 110 to 113, after the 1xx result and list
         /// codes.
         /// </summary>
         public const string GAME7_YUNWA_RECORDSTOP = "110";        //停止语音识别
         public const string GAME7_YUNWA_RECORDUPLOAD = "111";        //上传语音识别
         public const string GAME7_RECORDUPLOAD = "112";        //上传录音文件

         public const string GAME7_EASYMODECHOSE = "113";        //在简单模式中选择句子

         /// <summary>
         /// 300 and 301 belong to game 8.
         /// </summary>
         public const string GAME8_LIST_RETURN = "300";        //游戏列表中点Icon返回
         public const string GAME8_GETCSVFILE = "301";        //请求csv文件返回

         public const string GAME_XNAL_ITEM_CLICK = "901";
         /***************************************************GameID*********************************************************************/

         public const string COURSEPAGE = "22";                                     //训练列表点击课程图标后的
         public const string DETAILCOURSEPAGE = "21";                           //训练列表点击更多课程后的课程列表里的点击事件



         /// <summary>
         /// The static fields below use 10003 to 10006, which continue this 1000x range. A new
         /// value here must avoid them.
         /// </summary>
         public const string ERROR_REGIST_USEREXIST = "10001";                      //登记信息重复的
         public const string NUMBE_RNULL = "10002";                            //"手机号/Email接收，不能为空"
         public const string GAMESIXCONTENT = "1007";
         public const string SAVEUSERSCHEME = "1008";
         public const string THREEPLANISDO = "1009";
         public const string METHODIDFINISH = "1010";
         public const string CURRENTPLANISDO = "1011";
         /// <summary>
         /// This seven-digit value sits outside the 10xx sequence around it.
         /// </summary>
         public const string COURSEDETAILRERURN = "1000002";                   //课程详情返回
         public const string GETCOURSEBYID = "1012";                              //根据ID获取课程

         //随心说
         public const string GETALLTALKBASEDATA = "2002";                      //获取随心说页面左侧课程信息返回
         /// <summary>
         /// An eight-digit value, distinct from every other identifier here.
         /// </summary>
         public const string METHODFORTALKRETURM = "11111111";                      //从随心说计划返回训练

         public const string SETNEWNODEINFO = "2012";                               //设置新版本的上次培养卡片的四个点
         public const string STOPCURRENTCOROUTINUE = "2013";

         public const string GETPLANBYID = "2014";                           //获取随心说的当前计划内容

         public const string CLOSETIPSBTN = "2015";                            //关闭培养卡片ICON上方的气泡

         public const string CURRENTPLANISFINISH = "2016";                            //实训卡是否完成x事件通知

         public const string GETPLANSCORE = "2017";

         public const string GRADEISFINISH = "2018";

         public const string PLANDELETEOVER = "2019";

        #endregion

         /// <summary>
         /// These four are static fields, not const. They can be reassigned at run time and cannot
         /// be used as switch case labels.
         /// </summary>
         public static string SUCCESS_PASSWD = "10003";
         public static string BANNER_SUCCESS = "10004";
         public static string MYCOURSEBACK = "10005";
         public static string TODAYCOMMAND = "10006";
     }



}
