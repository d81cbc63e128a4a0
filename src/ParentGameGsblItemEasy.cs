/*
 * Easy-mode item: IsRight compares selectedIndex with info.rightChoice, and result returns
 * analyse1 on a match, otherwise analyse2.
 */
using UnityEngine;

public class ParentGameGsblItemEasy:ParentGameGsblItem
{
	public ParentGameGsblItemEasyInfo info;

	public int selectedIndex;

	public bool IsRight {
		get {
			return selectedIndex == info.rightChoice;
		}
	}

	public string result {
		get {
			if(IsRight){
				return info.analyse1;
			}else{
				return info.analyse2;
			}
		}
	}
}
