/*
 * Turns result rows into items keyed by result id, then selects the subset for a finished session.
 * The caller sets resultContent and title, then calls InitResult once. Each HandleResult call then
 * fills contentList from allList, so allList must be populated before any lookup. One shared
 * instance comes from GetInstance.
 */
using System.Collections.Generic;

namespace Talk
{
    public class ParentTalkResultManage
    {

        public string[] resultContent;
        public string[] title;
        public DictionaryList<string, ParentTalkResultItem> allList = new DictionaryList<string, ParentTalkResultItem>();
        public DictionaryList<string, ParentTalkResultItem> contentList = new DictionaryList<string, ParentTalkResultItem>();
        public List<string> itemContentList = new List<string>();

        public static ParentTalkResultManage instance = null;

        public static ParentTalkResultManage GetInstance()
        {
            if (instance == null)
            {
                instance = new ParentTalkResultManage();
            }
            return instance;
        }

        /// <summary>
        /// Appends to allList without clearing it, so this should run only once per data set. title
        /// supplies the solution column names for every row.
        /// </summary>
        public void InitResult()
        {
            foreach (string str in resultContent)
            {
                ParentTalkResultItem rsItem = new ParentTalkResultItem();
                rsItem.InitNodeStr(str, title);
                allList.Add(rsItem.resultID, rsItem);
            }
        }

        /// <summary>
        /// Every id must exist in allList; contentList holds only this call's entries.
        /// </summary>
        public void HandleResult(List<string> dataStr)
        {
            contentList.Clear();

            for (int j = 0; j < dataStr.Count; j++)
            {
                ParentTalkResultItem resultItem = allList.getValue(dataStr[j]);
                // Entries are keyed by each item's own resultID, which matches the requested id.
                contentList.Add(resultItem.resultID, resultItem);
            }
        }
    }
}
