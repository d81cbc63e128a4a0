/*
 * Lazily created singleton of fixed app identifier strings; getInstance runs init once, on first
 * creation, setting OS_Type to 1.
 */
using UnityEngine;

public class ParentStaticData {


	private static ParentStaticData instance;

	public string OS_Type;

	public string App_Type="1";

	public string APP_CHANEL="wandoujia";
	
	public ParentStaticData(){

	}

    public static ParentStaticData getInstance()
    {
		if (instance == null) {
			instance = new ParentStaticData();
			instance.init();
		}
		return instance;
	}

    public void init()
    {
		OS_Type = "1";
	}


}
