/*
 * Lazily created singleton walking forward through patience-game questions: itemList_show holds
 * them and index marks the current one. setClick stores an emotion type and word indexes on
 * currentItem, serverRecordLog sends that single answer through LogRecord.gameRecordLog_5, and
 * getProgressContent flattens every answer. init resets index and selectedType but keeps loaded
 * questions.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentGameRnlManager
{

	private static ParentGameRnlManager instance;

	public int selectedType;

	public static string[] EMOTION_WORDS={"沮丧","愤怒","懊恼","焦虑","失望","烦躁","恼火","气愤","郁闷","绝望","担忧"};


//-=======================================
	public int index;
	public int maxIndex;

	/// <summary>
	/// Filled only by the local load; the JSON load leaves it empty.
	/// </summary>
	private List<ParentGameRnlItem> itemList_all;
	private List<ParentGameRnlItem> itemList_show;
	private DictionaryList<string,string> progressList;

	public int resultScore;
	public string resultContent;

	public static ParentGameRnlManager getInstance ()
	{
		if (instance == null) {
			instance = new ParentGameRnlManager ();
		}
		return instance;
	}


	
	public ParentGameRnlItem currentItem{
		get{
			// Throws if index is outside itemList_show, as before any load.
			return itemList_show[index];
		}
	}

	public void init()
	{
		progressList=new DictionaryList<string, string>();
		index=0;
		selectedType=0;
	}


	
	
	private void initListShowFromLocal ()
	{
		itemList_all=new List<ParentGameRnlItem>();
		itemList_show = new List<ParentGameRnlItem>();
		string[] a=CvsFileUtil.getDataFromCvs("游戏_你对孩子的忍耐力有几分");
		
		foreach(string item in a){
			ParentGameRnlItem ii=new ParentGameRnlItem();
			ii.initFromStr(item);
			itemList_all.Add(ii);
		}
		itemList_show=new List<ParentGameRnlItem>();
		// Every loaded row is copied to the shown list in the same order.
		foreach(ParentGameRnlItem item in itemList_all){
			itemList_show.Add(item);
		}
	}
	
	public  void initListShowFromJson(JsonData data){
		itemList_all=new List<ParentGameRnlItem>();
		itemList_show = new List<ParentGameRnlItem>();
		int data_length=data.Count;
		for(int i=0;i<data_length;i++){
			ParentGameRnlItem ii=new ParentGameRnlItem();
			ii.initFromJson(data[i]);
			itemList_show.Add(ii);
		}
	}
	
	
	
	
	
	public void next(){
		// Stops at the last question: with 3 questions index goes no further than 2, and
		// selectedType resets only on a real move.
		if (!isLast()) {
			index ++;
			selectedType=0;
		}
	}
	
	
	public bool isLast(){
		if (index >= itemList_show.Count - 1) {
			return true;
		}
		return false;
	}


	
	public void setClick(int emotionType ,List<int> emotionWords){
		currentItem.emotionTypeSelectedIndex=emotionType;
		// Keeps the caller's list object itself, so later changes to it show up here.
		currentItem.emotionWordsSelectedIndex=emotionWords;
	}



	public void serverRecordLog() {
		string emotionWordChoises =string.Empty;
		{//准备数据
			string emotionWordsSelectedIndex = string.Empty;
			string emotionChoise=string.Empty;
			// Throws if setClick has not given this item a word list.
			foreach(int item in currentItem.emotionWordsSelectedIndex){
				emotionWordsSelectedIndex+=item+"_";
			}

			if(emotionWordsSelectedIndex.Length>=1){
				emotionWordsSelectedIndex=emotionWordsSelectedIndex.Substring(0,emotionWordsSelectedIndex.Length-1);
			}
			
			// Only type 2 carries word indexes: type 2 with words 0 and 3 sends 2@0_3, type 1
			// sends 1; the added trailing bar is cut below.
			if (currentItem.emotionTypeSelectedIndex == 2) {
				emotionChoise += currentItem.emotionTypeSelectedIndex + "@" + emotionWordsSelectedIndex+"|";
			} else {
				emotionChoise += currentItem.emotionTypeSelectedIndex +"|";
			}

			if(emotionChoise.Length>=1){
				emotionChoise=emotionChoise.Substring(0,emotionChoise.Length-1);
			}

			emotionWordChoises=emotionChoise;
		}
		{//发送记录
			LogRecord.gameRecordLog_5(currentItem.itemId,emotionWordChoises);
		}
	}
	
	public bool isOver()
	{
		if (isLast()) {
			return true;
		}
		return false;
	}
	
	
	//==============================================================
	public string getProgressContent(){
		// Example: item 1 with type 2 and words 0,3 and item 2 with type 0 give 1:2@0_3|2:0; every
		// shown item needs a word list set, even when its type is not 2.
		string content = string.Empty;
		
		foreach(ParentGameRnlItem item in itemList_show)
		{
			string emotionWordsSelectedIndex = string.Empty;
			foreach (int japapData in item.emotionWordsSelectedIndex) {
				emotionWordsSelectedIndex+=japapData+"_";
			}

			if (emotionWordsSelectedIndex.Length >= 1) {
				emotionWordsSelectedIndex=emotionWordsSelectedIndex.Substring(0,emotionWordsSelectedIndex.Length-1);
			}

			if(item.emotionTypeSelectedIndex == 2)
			{
				content+=item.itemId+":"+item.emotionTypeSelectedIndex+"@"+emotionWordsSelectedIndex+"|";
			}else{
				content+=item.itemId+":"+item.emotionTypeSelectedIndex+"|";
			}
		}
		
		if(content.Length>=1){
			content=content.Substring(0,content.Length-1);
		}
		
		return content;
	}
}
