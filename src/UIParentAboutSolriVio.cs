/*
 * Sets the shared page header once, when this about screen starts.
 */
using UnityEngine;
/// <summary>
/// 关于爱哈博界面
/// </summary>
public class UIParentAboutSolriVio : MonoBehaviour
{
    void Start()
    {
        UIParentHeader.getInstance().setHeader(2, "关于爱哈博", true, null, null);
    }

    void Update()
    {

    }
}
