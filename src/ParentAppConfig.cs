/*
 * Holds one global static on/off flag for the app, starting false.
 */
using UnityEngine;

public class ParentAppConfig{

	
	//单机版
	public static bool bAlone = false;
}
