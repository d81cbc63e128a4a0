/*
 * Holds one learning entry's id, text and audio address.
 */
using UnityEngine;

public class ParentGameWxxLearnItem
{
    public string ID;
    public string content;
    public string audioURL;


    public ParentGameWxxLearnItem() { }
}
