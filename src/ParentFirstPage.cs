/*
 * Holds the home page's recommended tests, methods, daily commands and display index; the
 * constructor leaves the lists null, so callers must create them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentFirstPage
{



    //推荐的情绪测试列表
    public List<string> recommandTestList;

    //推荐的方案训练列表
    public List<string> recommandMethodList;

    //当日指令
    public List<string> todayCommandList;

    //当前显示在第几个
    public int currentShowIndex;

    public ParentFirstPage()
    {
        

     
    }


}
