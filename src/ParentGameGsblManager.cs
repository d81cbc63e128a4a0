/*
 * Lazily created singleton that builds easy and hard item lists from one LitJson object and cycles
 * through easy items. initList replaces both lists from the easyMode and difficultyMode arrays,
 * and nextEasyMode needs currentItem set beforehand.
 */
using UnityEngine;
using LitJson;

public class ParentGameGsblManager {

	private static ParentGameGsblManager instance;


	public string mode="EasyMode";

	public DictionaryList<string,ParentGameGsblItemEasyInfo> easyInfoList;

	public DictionaryList<string,ParentGameGsblItemEasy> easyModeList;
	public DictionaryList<string,ParentGameGsblItemHard> hardModeList;

	public int currentIndex;
	public ParentGameGsblItem currentItem;

	public bool isFirstIn;

	public ParentGameGsblManager ()
	{
	}

	public static ParentGameGsblManager getInstance ()
	{
		if (instance == null) {
			instance = new ParentGameGsblManager ();
			// init only creates an empty easyInfoList; item lists exist only after initList.
			instance.init ();
		}
		return instance;
	}

	private void init ()
	{
		initEasyInfoList ();
	}

	private void initEasyInfoList ()
	{
		easyInfoList=new DictionaryList<string, ParentGameGsblItemEasyInfo>();
	}

	public void initList(JsonData data){

		easyModeList = new DictionaryList<string,  ParentGameGsblItemEasy>();
		hardModeList= new DictionaryList<string,  ParentGameGsblItemHard>();

		JsonData easyData=data["easyMode"];
		JsonData hardData=data["difficultyMode"];

		for (int i = 0; i < easyData.Count; i++) {
			JsonData tempData=easyData[i];
			ParentGameGsblItemEasy info=new ParentGameGsblItemEasy();
			
			info.id=tempData["id"].ToString();
			info.name=tempData["name"].ToString();
			// int.Parse throws if status is not an integer text.
			info.status=int.Parse(tempData["status"].ToString());
			info.info=new ParentGameGsblItemEasyInfo();
			// Each easy item's description string carries the question, choices and analyses,
			// split on | by ParentGameGsblItemEasyInfo.
			info.info.initWithJsonStr(info.id,info.name,tempData["description"].ToString());
			info.bEnable=true;
			info.index=i;
			easyModeList.Add(info.id,info);
		}
		bool isFirst=true;
		for (int i = 0; i < hardData.Count; i++) {
			JsonData tempData=hardData[i];

			ParentGameGsblItemHard m_ParentGameGsblItem=new ParentGameGsblItemHard();
			m_ParentGameGsblItem.id=tempData["id"].ToString();
			m_ParentGameGsblItem.name=tempData["name"].ToString();
			m_ParentGameGsblItem.des=tempData["description"].ToString();
			m_ParentGameGsblItem.userRecordUrl=tempData["userRecordUrl"].ToString()==string.Empty?string.Empty:tempData["userRecordUrl"].ToString();
			m_ParentGameGsblItem.userRecordID=tempData["videoId"].ToString()==string.Empty?string.Empty:tempData["videoId"].ToString();
			// True exactly when the isValid text is empty; any other value gives false.
			m_ParentGameGsblItem.isRecordvalid=tempData["isValid"].ToString()==string.Empty?true:false;
			m_ParentGameGsblItem.maleRecordUrl=tempData["maleRecordUrl"].ToString();
			m_ParentGameGsblItem.femaleRecordUrl=tempData["femaleRecordUrl"].ToString();
			m_ParentGameGsblItem.status=int.Parse(tempData["status"].ToString());
			m_ParentGameGsblItem.index=i;
			// Status 1 items are enabled, and so is only the first item with another status:
			// statuses 1,0,1,0 give enabled, enabled, enabled, disabled.
			if(m_ParentGameGsblItem.status==1){
				m_ParentGameGsblItem.bEnable=true;
			}else{
				if (isFirst) {
					m_ParentGameGsblItem.bEnable=true;
				}else{
					m_ParentGameGsblItem.bEnable=false;
				}
				isFirst=false;
			}


			hardModeList.Add(m_ParentGameGsblItem.id,m_ParentGameGsblItem);
		}
	
	}


	public void nextEasyMode(){
		// Steps from currentItem.index rather than the stored currentIndex and wraps past the end:
		// with 5 easy items, index 4 leads to 0. A null currentItem throws.
		currentIndex = currentItem.index;
		currentIndex ++;
		if(currentIndex>=easyModeList.Length()){
			currentIndex=0;
		}

		currentItem = easyModeList.getValueByIndex (currentIndex);
		
		Debug.Log (currentIndex+" "+currentItem.name);
	}
}
