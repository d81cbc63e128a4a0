/*
 * Common fields inherited by ParentGameGsblItemEasy and ParentGameGsblItemHard.
 */
using UnityEngine;

public class ParentGameGsblItem
{
	public string id;
	public string name;
	public int status;
	public bool bEnable;
	public int index;

}
