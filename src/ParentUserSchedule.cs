/*
 * Lazily created singleton that holds a training id and text plus training, test and task schedule
 * values; nothing here sets them.
 */
using UnityEngine;
public class ParentUserSchedule
{

	private static ParentUserSchedule instance;
	public string trainingID;
	public string trainingString;
	public float trainingSchedule;
	public float testSchedule;
	public float taskSchedule;

	public ParentUserSchedule(){
	}

	public static ParentUserSchedule getInstance(){
		if (instance == null) {
			instance = new ParentUserSchedule ();
		}
		return instance;
	}
}
