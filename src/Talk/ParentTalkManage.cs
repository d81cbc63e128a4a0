/*
 * Shared store for dialogue data, reached through GetInstance. Callers assign raw inputs and then
 * call the matching initializer: talkListData before initTaklManager, introData before
 * InitIntroData, and resourseData before InitResourseData. InitTalkListFromJson fills talkList
 * from a JSON array, and currentTalkBaseData reads that list at curentTalkIndex. itemBaseList
 * grows through AddTalkItem and is never cleared here.
 */
using System.Collections.Generic;
using LitJson;
namespace Talk
{
    public class ParentTalkManage
    {
        public DictionaryList<string, ParentTalkBaseData> talkList;
        public string currentTalkID;
        public int curentTalkIndex;
        public ParentTalkInfor currentTalkInfo;
        public DictionaryList<int, int> progressList;
        public string progressStr;
        public ParentTalkTree talkTree;
        public List<ParentTalkItemBase> itemBaseList = new List<ParentTalkItemBase>();

        public string[] talkListData;

        public static ParentTalkManage instance;

        public string introData;

        public string[] resourseData;

        public DictionaryList<string, ParentTalkResDown> allResourceList = new DictionaryList<string, ParentTalkResDown>();

        /// <summary>
        /// Looks up by position, not by id, so curentTalkIndex must lie within talkList's range.
        /// </summary>
        public ParentTalkBaseData currentTalkBaseData
        {
            get
            {
                return this.talkList.getValueByIndex(curentTalkIndex);
            }
        }

        public List<string> userSelectList;

        public ParentTalkManage()
        {
            talkList = new DictionaryList<string, ParentTalkBaseData>();
            userSelectList = new List<string>();
        }

        public static ParentTalkManage GetInstance()
        {
            if (instance == null)
            {
                instance = new ParentTalkManage();
            }
            return instance;
        }

        /// <summary>
        /// Replaces talkList with a new list, so entries from earlier calls are dropped. Each
        /// element is keyed by the id that GetInfroFromJson reads.
        /// </summary>
        public void InitTalkListFromJson(JsonData json)
        {
            int n = json.Count;
            talkList = new DictionaryList<string, ParentTalkBaseData>();
            for (int i = 0; i < n; i++)
            {
                ParentTalkBaseData item = new ParentTalkBaseData();
                item.GetInfroFromJson(json[i]);
                talkList.Add(item.id, item);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from talkListData, which must already be set; the tree's current
        /// node starts again at the root.
        /// </summary>
        public void initTaklManager()
        {
            talkTree = new ParentTalkTree();
            talkTree.initTree(talkListData);
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string getProgressContent()
        {
            string str = string.Empty;
            return str;
        }

        public void AddTalkItem(ParentTalkItemBase item)
        {
            itemBaseList.Add(item);
        }

        /// <summary>
        /// Writes into the shared ParentTalkInfor instance rather than into a field of this class.
        /// </summary>
        public void InitIntroData()
        {
            ParentTalkInfor.GetInstance().GetDataFromTxt(introData);
        }

        /// <summary>
        /// Adds to allResourceList without clearing it first, so calling this twice adds every id a
        /// second time.
        /// </summary>
        public void InitResourseData()
        {
            foreach (string str in resourseData)
            {
                ParentTalkResDown resDown = new ParentTalkResDown();
                resDown.GetData(str);
                allResourceList.Add(resDown.resourseId, resDown);
            }
        }
    }
}
