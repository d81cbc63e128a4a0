/*
 * Holds a short description and a detail text as public strings.
 */
using UnityEngine;
using LitJson;

public class ParentSimulateClassInfo
{
    public string des;
    public string detail;
}
