/*
 * Builds the talk list for the current parent method. Start asks the server for talk data and,
 * when event "2002" arrives, refreshList adds one item per talkList entry. Start also sets the
 * header with a close action and logs a list view keyed by the previous scene.
 */
using UnityEngine;
using Talk;

public class UIParentTalkListNew : MonoBehaviour
{
    public GameObject listContentGo;

    public GameObject listItemPrefab;

    public GameObject listItemBtnGroupGo;

    private string path;

    private string animText = string.Empty;

    void Start()
    {
        GameNetService.OntalkMsgRequest();
        ParentEventManager.Instance.AddEvent("2002", TalkListResfresh);

        //头部
        UIParentHeader.getInstance().setHeader(1,ParentMethodManager.getInstance().CurrentMethod.title, true, "关闭", UIParentHeader.getInstance().closeGame);


        //统计代码
        string lastScene = ParentScenesManager.getInstance().getKeyScene();
        // The previous key scene decides which id is logged. "parentMethod" logs the method id and
        // "parentMethodDetail" logs the current game id; any other scene logs nothing.
        if (lastScene == "parentMethod")
        {
            //父母计划列表页: 次数 向统计模块发送量数据：父母计划列表页，1个。
            LogRecord.dialogListLog(ParentMethodManager.getInstance().CurrentMethod.id);
        }
        else if(lastScene == "parentMethodDetail")
        {
            //游戏简介列表页: 发现游戏次数();计算，1个。
            LogRecord.dialogListLog(ParentMethodManager.getInstance().CurrentMethod.CurrentGameID);
        }

    }
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("2002", TalkListResfresh);
    }


    void refreshList()
    {
        int height_=0;        //理论上应该定义成float
        DictionaryList<string, ParentTalkBaseData> list = ParentTalkManage.GetInstance().talkList;
        for (int i = 0; i < list.Length(); i++)
        {
            string talkId = list.getValueByIndex(i).id;
            string talkName = list.getValueByIndex(i).title;
            UIParentTalkListItemNew go = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentTalkListItemNew>();
            // Items are numbered from 1 for display.
            go.setContent (i + 1, talkId.ToString(), talkName);
            Vector3 vector = go.transform.localPosition;
            height_=go.GetComponent<UITexture>().height;
            // Items are placed 220 apart from y 830 downward; the fourth item (i = 3) sits at 170.
            go.transform.localPosition = new Vector3(vector.x, 830 - (220 * i), vector.z);
        }
        // Scrolling is enabled only with 8 or more items.
        if (list.Length() >= 8)
        {
            listContentGo.transform.parent.GetComponent<UIScrollView>().enabled = true;
        }
        else
        {
            listContentGo.transform.parent.GetComponent<UIScrollView>().enabled = false;
        }
    }

    void TalkListResfresh (string strEvent, string args){
        refreshList();
    }

}
