/*
 * Drives the parent home page. On start it registers handlers on ParentEventManager and logs in if
 * needed. Then, for each block (method, today's recommendations, course lists, today's test), it
 * either sends a network request or, when cached data is present, sends the matching event itself
 * so the same handler builds the UI from the cache. Handlers add item children under NGUI
 * containers at computed positions, and the plan handler shifts the lower sections down to make
 * room for a task list. Static flags set by other pages force a course refetch or a scroll down,
 * and Update rotates the single visible recommendation title.
 */
using UnityEngine;

public class UIParentFirstPageManage : MonoBehaviour {
	
	public GameObject TaskPrefab;
	public UITexture taskSprite;
	public UITexture todayCommandSprite;
	public UITexture allCourseSpriteContent;
	public UILabel todayCommandLabel;

	/// <summary>
	/// Frame counter and current slot for ShowIndexLabel; delay is reset to 0 whenever index wraps
	/// back to 0.
	/// </summary>
	int delay=0;
	int index=0;

	
	public GameObject qualityPrefabs;
	public GameObject fasterCoursePre;
	public GameObject thirdPrefab;
	public GameObject courseListContent;
	public GameObject taskContent;
	public GameObject commandContent;
	public GameObject commandPrefab;
	/// <summary>
	/// Set by another page, such as UIParentGotoFirstPageItem; getContent treats it as a reason to
	/// re-request all courses and clears it afterwards.
	/// </summary>
	public static bool isDoPlan=false;
	/// <summary>
	/// Set by UIParentGotoFirstPageWithoutBgItem; BeforeSixQualityCourseRefresh consumes it to
	/// scroll the panel 700 units down, then clears it.
	/// </summary>
	public static bool isFromnoPlanButton=false;
	/// <summary>
	/// Four fixed slots filled by ChangeTitle: 0 and 1 hold method titles, 2 and 3 hold test names.
	/// </summary>
	UILabel[] todayCommandLabels;
	public GameObject lineFramesprite;
	public UIPanel parentPanel;
	/// <summary>
	/// Set by MoreCoureButton just before switching to the more-course scene; reset to null in
	/// Awake.
	/// </summary>
	public static string type;
	 
	public UITexture qualityCourseTexture;
	public GameObject moreButton;
	public GameObject moreButton1;
	public GameObject moreButton2;
	public UITexture fasterCourseContent;
	public GameObject goodCoursePrefab;
	public UITexture goodsCourseContent;
	/// <summary>
	/// Set true once the quality, goods and faster lists have all been built; nothing here sets it
	/// back to false.
	/// </summary>
	public static bool isLoadOver=false;
	void Awake()
	{
		// -1 equals Unity's SleepTimeout.NeverSleep, so the device screen does not dim.
		Screen.sleepTimeout = -1;
		type=null;
		
	}
	// Use this for initialization
	void Start () {
		// Each handler registered here is removed in OnDestroy; getContent may send these same
		// events itself to reuse cached data.
		ParentEventManager.Instance.AddEvent ("18", MethodReturn);
		ParentEventManager.Instance.AddEvent ("20", CourseListReturn);
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.MYCOURSEBACK, AllMyCourseReturn);
		ParentEventManager.Instance.AddEvent ("3", userInfoReturn);
		ParentEventManager.Instance.AddEvent (ParentConstData.EventNames.TODAYCOMMAND,TodayCommandReturn);
		// Registration comes first so events sent from getContent during login reach their
		// handlers.
		login ();
		second = Time.time;
		UIParentHeader.getInstance ().setHeader (0, null, true,null,null);
		UIEventListener.Get(moreButton).onClick=MoreCoureButton;
		UIEventListener.Get(moreButton1).onClick=MoreCoureButton;
		UIEventListener.Get(moreButton2).onClick=MoreCoureButton;
	}
	/// <summary>
	/// Like isDoPlan and isFromSub, forces the next getContent to re-request all courses; cleared
	/// there.
	/// </summary>
	public static bool isLogin=false; 
	public static bool isFromSub=false;

	void OnDestroy(){
		ParentEventManager.Instance.RemoveEvent("18", MethodReturn);
		ParentEventManager.Instance.RemoveEvent ("20", CourseListReturn);
		ParentEventManager.Instance.RemoveEvent ("3", userInfoReturn);
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.MYCOURSEBACK, AllMyCourseReturn);
		ParentEventManager.Instance.RemoveEvent (ParentConstData.EventNames.TODAYCOMMAND,TodayCommandReturn);
	}
	
	float second=0;
	
	// Update is called once per frame
	void Update () {
		
		// Runs every frame; the title rotation only acts on every 400th call.
		ShowIndexLabel ();
	}
	/// <summary>
	/// Builds the task list from plans whose toadyMethodStatus is "0", then moves the sections
	/// below it. Positions are reassigned on each loop pass, so the last pass (i = count-1) decides
	/// them. With two plans, the task sprite is 512 high (290+222), the items sit at y -450 and
	/// -660, today's recommendations at -149, and the goods list at -1883.
	/// </summary>
	public void PositionControlRefresh()
	{
		
		
		DictionaryList<string, ParentsPlan> plans=new DictionaryList<string, ParentsPlan>() ;
		for (int i=0;i<ParentCourseManage.GetInstance ().allPlans.Length();i++) {
			if(ParentCourseManage.GetInstance ().allPlans.getValueByIndex(i).toadyMethodStatus=="0")
			{	
				
				plans.Add(ParentCourseManage.GetInstance ().allPlans.getValueByIndex(i).id
				          ,ParentCourseManage.GetInstance ().allPlans.getValueByIndex(i));
			}
			
		}
		// With no such plan, the task block is hidden and the same fixed layout as
		// PositionRefreshUI is used.
		if(plans.Length ()==0)
		{
			taskSprite.gameObject.SetActive(false);
			todayCommandSprite.transform.localPosition=new Vector3(0,358,0);
			allCourseSpriteContent.transform.localPosition=new Vector3(0,264,0);
			goodsCourseContent.transform.localPosition=new Vector3(0,-1363,0);
			fasterCourseContent.transform.localPosition=new Vector3(0,-2316,0);
			
		}else
		{
			for (int i=0;i<plans.Length();i++) {


				taskSprite.gameObject.SetActive(true);
				taskSprite.transform.localPosition=new Vector3(0,460,0);
				taskSprite.GetComponent<UIWidget>().height=290+i*222;
				UIParentsTaskItemList task=NGUITools.AddChild(taskContent,TaskPrefab).GetComponent<UIParentsTaskItemList>();
				task.SetContents(i,plans.getValueByIndex(i));
				task.transform.localPosition=new Vector3(0,i*-210-450,0);
				todayCommandSprite.transform.localPosition=new Vector3(0,73+-222*i,0);
				allCourseSpriteContent.transform.localPosition=new Vector3(0,-26+-222*i,0);
				goodsCourseContent.transform.localPosition=new Vector3(0,-1661-222*i,0);
				fasterCourseContent.transform.localPosition=new Vector3(0,-2620-222*i,0);
			}
		}
	}
	
	/// <summary>
	/// Default layout without a task block; its positions match the empty case of
	/// PositionControlRefresh.
	/// </summary>
	public void PositionRefreshUI()
	{
		taskSprite.gameObject.SetActive(false);
		taskSprite.gameObject.SetActive(false);
		
		todayCommandSprite.transform.localPosition=new Vector3(0,358,0);
		allCourseSpriteContent.transform.localPosition=new Vector3(0,264,0);
		
		goodsCourseContent.transform.localPosition=new Vector3(0,-1363,0);
		fasterCourseContent.transform.localPosition=new Vector3(0,-2316,0);
		
	}
	
	/// <summary>
	/// Creates one label per today method and per test. Each is prefixed with a full-width space
	/// (U+3000) and cut to 15 characters plus "..." when longer. Method 0 fills slot 0 and every
	/// later method overwrites slot 1, so with three methods, slot 1 holds the third. Test 0 fills
	/// slot 2 and later tests overwrite slot 3. Each label keeps its data and a type: 1 for a
	/// method, 2 for a test.
	/// </summary>
	public void ChangeTitle() {
		
		todayCommandLabels=new UILabel[4];
		for (int i=0;i<ParentTodayCommand.GetInstance ().todayCommandMethod.Count;i++) {
			
			UIParentTodayCommand label=(NGUITools.AddChild (commandContent,commandPrefab)).GetComponent<UIParentTodayCommand>();

			label.transform.localPosition=new Vector3(100,-7,0);
			if(ParentTodayCommand.GetInstance ().todayCommandMethod [i].title.Length>15)
			{
				label.GetComponent<UILabel> ().text = "\u3000" + 
					ParentTodayCommand.GetInstance ().todayCommandMethod [i].title.Substring(0,15)+"...";
				label.transform.localPosition=new Vector3(100,-7,0);

			}else
			{
				label.GetComponent<UILabel> ().text = "\u3000" + ParentTodayCommand.GetInstance ().todayCommandMethod [i].title;
				
			}
				label.type = 1;
				label.methodData = ParentTodayCommand.GetInstance ().todayCommandMethod [i];
			if(i==0)
			{
				label.gameObject.SetActive(true);
				todayCommandLabels[0]=label.GetComponent<UILabel> ();

			}else
			{
				label.gameObject.SetActive(false);
				todayCommandLabels[1]=label.GetComponent<UILabel> ();
				
			}
		}
		for (int i=0;i<ParentTodayCommand.GetInstance ().todayCommandTest.Count;i++) {
			
			UIParentTodayCommand label=(NGUITools.AddChild (commandContent,commandPrefab)).GetComponent<UIParentTodayCommand>();
			label.transform.localPosition=new Vector3(100,-7,0);
			if(ParentTodayCommand.GetInstance ().todayCommandTest [i].name.Length>15)
			{
				label.GetComponent<UILabel> ().text = "\u3000" + 
					ParentTodayCommand.GetInstance ().todayCommandTest [i].name.Substring(0,15)+"...";
			}else
			{
				label.GetComponent<UILabel> ().text = "\u3000" + ParentTodayCommand.GetInstance ().todayCommandTest [i].name;
				
			}

			if(i==0)
			{
				todayCommandLabels[2]=label.GetComponent<UILabel> ();
				
			}else
			{
				todayCommandLabels[3]=label.GetComponent<UILabel> ();
				
			}
			label.type = 2;
			label.testData = ParentTodayCommand.GetInstance ().todayCommandTest [i];
			label.gameObject.SetActive(false);
		}

		// A list with fewer than two titles leaves its slots null; they are skipped here and in
		// ShowIndexLabel.
		for (int i=0;i<todayCommandLabels.Length;i++) {
			// Only slot 0 ends up visible; ShowIndexLabel reveals the others in turn.
			if(todayCommandLabels[i]==null) continue;
			if(i==0)
			{
				todayCommandLabels[i].gameObject.SetActive(true);
			}else
			{
				todayCommandLabels[i].gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Places up to six quality courses in a 2-column, 3-row grid: x = -276 + 544*(i%2), y = -276 -
	/// 502*(i/2), so i = 3 lands at (268, -778). Entries from index 6 on match no branch and are
	/// not shown. It then builds the goods and faster lists, so all three appear together when
	/// event "20" arrives.
	/// </summary>
	public void BeforeSixQualityCourseRefresh() {
		
		DictionaryList<string,ParentQualityCourse> six=ParentCourseManage.GetInstance ().BeforeSixQualityCourse;
		for(int i=0;i<six.Length();i++) {
			if(i/2==0)
			{
				int modX=i%2;
				int modY=i/2;
				
				UIParentCourseListItem item=(NGUITools.AddChild (courseListContent,qualityPrefabs)).GetComponent<UIParentCourseListItem>();
				item.setContent(six.getValueByIndex(i));
				item.transform.localPosition=new Vector3(-276+modX*544,-276-modY*502,1);
				
				item.gameObject.SetActive(true);
			}else if(i/2==1)
			{
				int modX=i%2;
				int modY=i/2;
				
				UIParentCourseListItem item=(NGUITools.AddChild (courseListContent,qualityPrefabs)).GetComponent<UIParentCourseListItem>();
				item.setContent(six.getValueByIndex(i));
				item.gameObject.SetActive(true);
				item.transform.localPosition=new Vector3(-276+modX*544,-276-modY*502,1);
				
			}else if(i/2==2)
			{
				int modX=i%2;
				int modY=i/2;
				
				UIParentCourseListItem item=(NGUITools.AddChild (courseListContent,qualityPrefabs)).GetComponent<UIParentCourseListItem>();
				item.setContent(six.getValueByIndex(i));
				item.gameObject.SetActive(true);
				item.transform.localPosition=new Vector3(-276+modX*544,-276-modY*502,1);
				
			}
				

		}
		
		LoadCourse1();
		LoadCourse2();
		isLoadOver=true;
		if (isFromnoPlanButton) 
		{
			// Moving the panel up 700 while shifting clipOffset by -700 scrolls the clipped view
			// down 700 units and keeps the clip region fixed on screen.
			parentPanel.transform.localPosition=new Vector3(0,700,0);
			parentPanel.clipOffset=new Vector2(0,-700);

			isFromnoPlanButton=false;
		}
	}

	
	private void CourseListReturn(string strEvent, string args) {
		BeforeSixQualityCourseRefresh ();
		
	}
	
	/// <summary>
	/// loginStatus 0 means no session yet. A stored token with LoginType.Login uses token login;
	/// otherwise auto login is used. No content is requested on this path; getContent is reached
	/// through userInfoReturn, registered on event "3".
	/// </summary>
	private void login(){
		if (ParentUser.getInstance ().loginStatus == 0) {
			if (ParentUser.getInstance().LocalToken != null  && ParentUser.getInstance().LocalLoginStatus == ParentUser.LoginType.Login)
			{
				NetTest.userTokenLogin();
			}
			else 
			{
				NetTest.userAutoLogin();
			}
		} else {
			getContent();	
		}
		
	}
	
	
	/// <summary>
	/// For each block, requests fresh data when the cache is missing or empty; otherwise it sends
	/// the matching event so the same handler runs on cached data. "18" goes to MethodReturn,
	/// TODAYCOMMAND to ChangeTitle, and "20" to BeforeSixQualityCourseRefresh.
	/// </summary>
	private void getContent(){
		if (ParentMethodManager.getInstance ().currentMethodID == null) {
			NetTest.GetMethod ();
		} else {
			ParentEventManager.Instance.SendEvent ("18",null);
		}
		
		
		// Either list being null or empty triggers one request covering both.
		if (ParentTodayCommand.GetInstance ().todayCommandMethod==null || ParentTodayCommand.GetInstance ().todayCommandTest==null
		    || ParentTodayCommand.GetInstance ().todayCommandMethod.Count<=0 ||ParentTodayCommand.GetInstance ().todayCommandTest.Count<=0) {
			
			NetTest.TodayCommandRequest ();
		} else {
			ParentEventManager.Instance.SendEvent (ParentConstData.EventNames.TODAYCOMMAND, null);
		}
		
		
		// Courses are re-requested when any of the three lists is missing or empty, or when a flag
		// set by another page asks for it. The flags are cleared right after the request, so the
		// next visit uses the cache.
		if (ParentCourseManage.GetInstance ().BeforeSixQualityCourse==null || ParentCourseManage.GetInstance ().BeforeSixQualityCourse.Length()<=0
		     ||isFromSub||isDoPlan || ParentCourseManage.GetInstance().BeforeSixFasterCourse==null || ParentCourseManage.GetInstance().BeforeSixFasterCourse.Length()<=0 ||
			ParentCourseManage.GetInstance().BeforeSixGoodsCourse==null || ParentCourseManage.GetInstance().BeforeSixGoodsCourse.Length()<=0||
			isLogin	) {
			NetTest.allCourseRequest ();
			isFromSub=false;
			isDoPlan=false;
			isLogin=false;
		} else {
			ParentEventManager.Instance.SendEvent ("20", null);
		}
		
		// Compared as a string; only "-1" triggers a today-test request.
		if (ParentTestManager.getInstance().currentTestId == "-1") {
			NetTest.todayTest ();
		}
		
	}
	
	
	
	/// <summary>
	/// guide 0 sends the user to the start-info scene instead of loading content.
	/// </summary>
	private void userInfoReturn(string strEvent, string args){
		if (ParentUser.getInstance().guide == 0) {
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_StartInfo);
		} else {
			getContent();
		}
	}
	
	
	private void AllMyCourseReturn(string strEvent, string args) {
		
		// Sessions that are not logged in, or are logged in automatically, get the layout without
		// a task block.
		if (ParentUser.getInstance ().loginStatus ==0 || ParentUser.getInstance().loginStatus==ParentUser.LoginType.AutoLogin) {
			
			PositionRefreshUI();
		}else
		{
			PositionControlRefresh();
		}
	}
	
	private void TodayCommandReturn(string strEvent, string args){
		
		
		ChangeTitle ();
		
	}
	/// <summary>
	/// Runs on event "18" and only asks for the subscribed-course list, passing "0".
	/// </summary>
	private void MethodReturn(string strEvent, string args){
		
		NetTest.AllSubscriptionCourseRequest("0");
	}
	/// <summary>
	/// Called every frame from Update. Every 400 frames, index steps to the next slot, wrapping
	/// after slot 3 back to 0 with delay reset. Frames 400, 800 and 1200 show slots 1, 2 and 3, and
	/// frame 1600 shows slot 0 again, so the period depends on frame rate. Reads the array that
	/// ChangeTitle creates.
	/// </summary>
	public void ShowIndexLabel()
	{

		delay++;
		if(delay%400==0)
		{
			index++;
			if(index>=todayCommandLabels.Length)
			{
				index=0;
				delay=0;
			}
			// An empty slot keeps the label shown now for this step.
			if(todayCommandLabels[index]==null) return;
			for (int i=0;i<4;i++) {

				if(todayCommandLabels[i]==null) continue;
				if(index==i)
				{
					todayCommandLabels[i].gameObject.SetActive(true);
				}else
				{
					todayCommandLabels[i].gameObject.SetActive(false);
				}
			}
		}
	}

	//更多课程
	public void MoreCoureButton(GameObject go){
		// Button names map to list types: MoreLabel gives "1", MoreLabel1 gives "3", MoreLabel2
		// gives "2". Any other name leaves type as it was but still switches scene.
		switch (go.name) {
		case "MoreLabel":
			type="1";

			break;
		case "MoreLabel1":
			type="3";

			break;
		case "MoreLabel2":
			type="2";

			break;
		}
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MoreCourse);
	}
	/// <summary>
	/// Goods courses go in a 3-column, 2-row grid: x = -276 + 352*(i%3), y = -276 - 422*(i/3), so i
	/// = 4 gives (76, -698). Only the first six are placed.
	/// </summary>
	public void LoadCourse1()
	{
		DictionaryList<string, ParentGoodsCourse>six1 =ParentCourseManage.GetInstance().BeforeSixGoodsCourse;	
		for (int i=0; i< six1.Length(); i++) {
			if(i/3 == 0){
				int modX=i%3;
				int modY=i/3;

				UIParentCourseListItem item=(NGUITools.AddChild (goodsCourseContent.gameObject,goodCoursePrefab)).GetComponent<UIParentCourseListItem>();
				item.setContent(six1.getValueByIndex(i));
				item.transform.localPosition=new Vector3(-276+modX*352,-276-modY*422,1);
				item.gameObject.SetActive(true);
			}else if(i/3 == 1){
				int modX=i%3;
				int modY=i/3;
				UIParentCourseListItem item=(NGUITools.AddChild (goodsCourseContent.gameObject,goodCoursePrefab)).GetComponent<UIParentCourseListItem>();
				item.setContent(six1.getValueByIndex(i));
				item.transform.localPosition=new Vector3(-276+modX*352,-276-modY*422,1);
				item.gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Places the first six faster courses in one column, 180 units apart starting at y -236; later
	/// entries are skipped.
	/// </summary>
	public void LoadCourse2()//快速课
	{
		DictionaryList<string, ParentFasterCourse>six2 =ParentCourseManage.GetInstance().BeforeSixFasterCourse;

		for (int i=0; i< six2.Length(); i++) {
			if(i<6){
				
				UIParentCourseListItem item=(NGUITools.AddChild (fasterCourseContent.gameObject,fasterCoursePre)).GetComponent<UIParentCourseListItem>();
				item.setContent(six2.getValueByIndex(i));

				item.transform.localPosition=new Vector3(-283,-236-i*180,1);
				
				item.gameObject.SetActive(true);
			}
		
			
		}
	}
	public void GotoTalk()
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
	}
}
