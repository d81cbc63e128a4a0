/*
 * One node of a dialogue tree, parsed from a comma-separated row whose fields are read by
 * position; handleStrArray turns "|"-separated id lists into int lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParentTreeNode
{
	public int talkId;
	public int nodeId;

	string answerTalkContent;
	public string[] answerTalkList;
	public string answerBtnContent;
	public string questionConetnt;
	public int answerExpressionID;
	public int value;
	public List<int> taskIdList;
	public List<int> childNodeIDList;
	public int resultID;
	public ParentTreeNode ()
	{
		
	}

	public bool isRoot
	{
		get{
			return nodeId == 1;
		}
	}
	public bool isLeaf{
		get{
			return childNodeIDList.Count <= 0;
		}
	}

	/// <summary>
	/// The row needs nine comma-separated fields, so no text field may contain a comma.
	/// answerTalkContent is further split on "|" into answerTalkList, and the numeric fields go
	/// through int.Parse.
	/// </summary>
	public void initNodeWithStr(string s)
	{
		string[] temp = s.Split (new char[]{ ',' });
		talkId = int.Parse (temp [0]);
		nodeId = int.Parse (temp [1]);
		answerTalkContent = temp [2];
		answerTalkList=answerTalkContent.Split(new char[]{'|'});
		answerBtnContent = temp [3];
		questionConetnt = temp [4];
		taskIdList = handleStrArray (temp [5]);
		value = int.Parse (temp [6]);
		childNodeIDList = handleStrArray (temp [7]);
		resultID = int.Parse (temp [8]);
	}


	/// <summary>
	/// Blank or whitespace-only text gives an empty list, which makes isLeaf true; "3|5" gives [3,
	/// 5].
	/// </summary>
	private List<int> handleStrArray(string s)
	{
		List<int> list = new List<int> ();
		if (s.Trim ().Length > 0) {
			string[] temp = s.Split (new char[]{ '|' });
			foreach (string i in temp) {
				list.Add (int.Parse (i));
			}
		}
		return list;
	}
}
