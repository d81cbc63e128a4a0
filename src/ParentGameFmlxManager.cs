/*
 * Lazily created singleton for a question-by-question game: itemList_show holds the questions,
 * index the current one and maxIndex the furthest reached, and the cursor methods keep index at or
 * below maxIndex. Call init before loading. setProgress stores a choice per question id,
 * getProgressContent flattens these into progressStr, initProgressFromStr parses it back, and
 * getChoiseItemNum tallies one choice.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class ParentGameFmlxManager {
	private static ParentGameFmlxManager instance=null;
	public static string[] GAMEDATA={
		
		"端菜时却打碎了盘子。,我的孩子就是什么都做不好！,虽然打碎了盘子，但是他知道帮我分担家务了，下次一定能做好！",
			"答应周末收拾自己的房间，可是房间仍然是乱七八糟。,我的孩子总是不遵守诺言,可能有什么事情耽搁了",
			"和同学煲电话粥，聊天,也没啥正经事，浪费时间,沟通感情，孩子人缘还不错",
			"业余时间基本都花在电脑上,这是网络成瘾，浪费时间，损害身体,我们的行为影响了孩子，应该提供更多的业余活动，发掘孩子的兴趣爱好",
		
		
		
		
	};
	
	public int index;
	
	public int maxIndex;
	private DictionaryList<string,ParentGameFmlxItem> itemList_all;
	
	public List<ParentGameFmlxItem> itemList_show;
	
	public DictionaryList<string,int> progressList;
	public string progressStr;
	
	public string resultContent;
	public string resultType;
	public int resultStar;
	
	
	public static ParentGameFmlxManager getInstance() {
		if (instance == null) {
			instance=new ParentGameFmlxManager();
		}
		return instance;
	}
	
	public void init()
	{
		index=0;
		maxIndex=0;
		
		itemList_all=new DictionaryList<string, ParentGameFmlxItem>();
		itemList_show = new List<ParentGameFmlxItem>();
		progressList=new DictionaryList<string, int>();
	}
	
	public ParentGameFmlxItem CurrentItem{
		get{
			getLast ();
			getLast1 ();
			// Throws if index is outside itemList_show, as before any load.
			return itemList_show[index];
		}
	}
	
	private void initContentFromLocal ()
	{
		string[]result=CvsFileUtil.getDataFromCvs("游戏_父母类型");
		foreach(string item in result){
			ParentGameFmlxItem a=new ParentGameFmlxItem();
			a.initFromStr(item);
			itemList_all.Add(a.id,a);
		}
		List<int> indexs = new List<int> (); 
		for (int i=0; i<itemList_all.Length(); i++) {
			indexs.Add(i);
		}
		
		List<int> indexs_use = new List<int>(); 
		// Draws 9 distinct positions: the int Random.Range excludes its upper bound and each pick
		// leaves the pool, so fewer than 9 rows throws once the pool empties.
		for (int i = 0; i < 9; i++) {
			int r = Random.Range(0,indexs.Count);
			indexs_use.Add(indexs[r]);
			indexs.RemoveAt(r);
		}
		
		for (int i = 0; i < indexs_use.Count; i++) {
			ParentGameFmlxItem item=itemList_all.getValueByIndex(indexs_use[i]);
			item.index=i;
			this.itemList_show.Add(item);
		}
	}
	
	public  void initContentFromJson(JsonData data){
		
		itemList_show=new List<ParentGameFmlxItem>();
		int data_length= data.Count;
		for(int i=0;i<data_length;i++){
			ParentGameFmlxItem a=new ParentGameFmlxItem();
			a.initFromJson(data[i]);
			a.index=i;
			itemList_show.Add(a);
		}
	}
	
	
	
	
	// 约瑟夫解法
	public int getLast(){
		// Removes at (count-1) mod remaining size whenever count is a multiple of 3; count 3 first
		// removes the value 3.
		int n = 10;
		List<int> s = new List<int> ();
		for (int i = 0; i < n; i++) {
			s.Add(i+1);
		}
		int count=1;
		while (s .Count>1) {
			if(count%3==0){
				s .RemoveAt((count-1)%(s.Count));
			}
			count++;
		}
		return s [0];
	}
	
	public int getLast1(){
		int n = f (50, 3);
		return n;
	}
	
	private int f(int n, int m)
	{
		// Josephus recurrence built up from i=2, returned 1-based: for n=3, m=3, s goes 1 then 1,
		// giving 2.
		int s = 0;
		for (int i = 2; i <= n; i++)
		{
			s = (s + m) % i;
		}
		return s + 1;
	}
	
	
	public void newItem(){
		// Re-advances through visited questions before growing maxIndex: index 2, maxIndex 4 gives
		// index 3; index 4, maxIndex 4 with 9 questions gives 5 and 5.
		if (canNext ()) {
			nextItem ();
		} else {
			newItem_core ();
		}
	}
	
	private void newItem_core(){
		if (!isLastItem ()) {
			index++;
			maxIndex++;
		}
	}
	
	public void nextItem(){
		if (canNext ()) {
			index++;
		}
	}
	
	public void preItem(){
		if (canPre ()) {
			index--;
		}
	}
	
	public bool canNext(){
		if (index < maxIndex) {
			return true;
		}
		return false;
	}
	
	public bool canPre(){
		if (!isFirstItem ()) {
			return true;
		}
		return false;
	}
	
	public bool isFirstItem(){
		if (index <= 0) {
			return true;
		}
		return false;
	}
	
	public bool isLastItem(){
		if (index >= itemList_show.Count - 1) {
			
			return true;
		}
		return false;
	}
	
	public void setProgress(string index,int choiseNum){
		// A repeated id overwrites its choice in place.
		progressList.Add (index, choiseNum);
	}
	
	public string getProgressContent(){
		string progress = string.Empty;
		int progressList_count=progressList.Length ();
		for (int i=0; i<progressList_count; i++) {
			// Entries 3 with choice 1 and 7 with choice 2 give 3:1|7:2 once the trailing bar is
			// cut; none give an empty string.
			progress += progressList.keyList [i] + ":" + progressList.getValueByIndex (i) + "|";
		}
		
		if (progress.Length >= 1) {
			progress=progress.Substring (0, progress.Length - 1);
		}
		
		progressStr = progress;
		return progress;
	}
	
	public void initProgressFromStr(){
		if (itemList_all == null) {
			init();
		}
		progressList=new DictionaryList<string, int>();
		// An empty progressStr yields one entry with no second field, so itemInfo[1] throws.
		string[] itemResult = progressStr.Split ('|');
		foreach (string item in itemResult) {
			string[] itemInfo = item.Split (':');
			string index = itemInfo [0];
			int choiseIndex = int.Parse (itemInfo [1]);
			progressList.Add (index, choiseIndex);
		}
		
	}
	
	public int getChoiseItemNum(int choiseIndex){
		int num = 0;
		
		for (int i = 0; i < progressList.Length(); i++) {
			if (progressList.getValueByIndex(i) == choiseIndex) {
				num++;
			}
		}
		return num;
	}
}
