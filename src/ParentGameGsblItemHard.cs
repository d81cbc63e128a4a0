/*
 * Hard-mode item with a description plus user and reference recording details.
 */
using UnityEngine;

public class ParentGameGsblItemHard :ParentGameGsblItem
{
	public string des;
	public string userRecordUrl;
	public string userRecordID;
	public bool isRecordvalid;
	public string maleRecordUrl;
	public string femaleRecordUrl;
}
