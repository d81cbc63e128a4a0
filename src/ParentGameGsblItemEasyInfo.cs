/*
 * One easy question with two choices, the right choice's number and two analyses, parsed from a
 * comma row or a pipe-separated description.
 */
using UnityEngine;

public class ParentGameGsblItemEasyInfo {
	public string id;
	public string name;
	public string des;
	public string choice1;
	public string choice2;
	public int	rightChoice;
	public string analyse1;
	public string analyse2;

	public void initWithStr(string s){
		Debug.Log (s);
		string[] result = s.Split(',');
		id = result [0];
		name = result [1];
		des = result [2];
		choice1 = result [3];
		choice2 = result [4];
		rightChoice = int.Parse (result [5]);
		analyse1 = result [6];
		analyse2 = result [7];
	}

	public void initWithJsonStr(string _id,string _name,string _str){
		// Expects description|choice1|choice2|rightChoice|analyse1|analyse2; int.Parse throws on a
		// non-integer answer field.
		string[] sp = _str.Split ('|');
		id = _id;
		name = _name;
		des = sp [0];
		choice1 = sp [1];
		choice2 = sp [2];
		rightChoice = int.Parse (sp [3]);
		analyse1 = sp [4];
		analyse2 = sp [5];
	}

}
