/*
 * Patience-game question: numeric id and title from a comma row or LitJson, plus the player's
 * answers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentGameRnlItem {
	public int itemId;
	public string title;
	
	
	public int emotionTypeSelectedIndex=0;
	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public List<int>emotionWordsSelectedIndex;
	
	public void initFromStr(string s){
		Debug.Log (s);
		string[] result = s.Split(',');
		itemId = int.Parse(result [0]);
		title = result [1];
	}

	public void initFromJson(JsonData data){
		itemId = int.Parse(data["id"].ToString());
		title = data["name"].ToString();
	}
}
