/*
 * Lays out the fixed tag words left to right by cloning a hidden template under tagList. Each
 * clone gets the next colour not yet used in this call. Start must run first, because it captures
 * the template's x into the static itemX and hides the template. ShowTag never resets itemX, so a
 * second call continues from where the last row ended.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class UIParentPlanTagManager : MonoBehaviour
{

    private static string[] tags = { "早", "晚", "高低", "你好" };
    private static string[] colors = new string[] { "橙色", "粉色", "湖蓝色", "黄绿色", "蓝紫色", "绿色", "青色", "紫红色", "紫色", "棕色" };

    public GameObject tagList;
    public GameObject tagItem;

    public static float itemX;
    private static float width_ItemToItem = 57.6f;


    void Start()
    {
        itemX = tagItem.transform.localPosition.x; 
        tagItem.gameObject.SetActive(false);
    }

    public void ShowTag()
    {
        List<string> colorsInUse = new List<string>();
        for (int i = 0; i < tags.Length; i++)
        {
            UIParentPlanTagItem tag = NGUITools.AddChild(tagList, tagItem).GetComponent<UIParentPlanTagItem>();
            tag.gameObject.SetActive(true);

            // colorsInUse starts empty on every call, so colours are taken in list order: the
            // first tag gets "橙色" and the second "粉色". With four tags and ten colours, each tag
            // gets a distinct colour.
            for (int j = 0; j < colors.Length; j++)
            {
                //防止同一计划标签，选择相同颜色
                if (colorsInUse.Contains(colors[j]) == true)
                    continue;

                colorsInUse.Add(colors[j]); 
                tag.SetContent(colors[j] , tags[i]);
                break;
            }
            
            // Steps of 57.6 from the template x, e.g. the third of three one-character tags sits at
            // itemX + 115.2; a tag that SetContent widened keeps its shift and adds its extra width.
            Vector3 temp = tag.transform.localPosition;
            tag.transform.localPosition = new Vector3(itemX + temp.x, temp.y, temp.z);

            // Advances by the fixed gap, plus the extra 39 when the tag was widened, so the next
            // tag clears it.
            itemX += width_ItemToItem;
            if (tags[i].Length > 1)
                itemX += UIParentPlanTagItem.width2 - UIParentPlanTagItem.width1;

        }
    }
}
