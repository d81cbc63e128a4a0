/*
 * Shows one row of the talk list and opens that talk. setContent stores the row's number, id and
 * name and shows them in bold. GotoTalk asks users who are not logged in to log in. Otherwise it
 * finds the talk's position in ParentTalkManage.talkList by id, makes it the current talk, and
 * opens the intro page with fromType 0. Before switching scenes it saves this scene as the return
 * point.
 */
using UnityEngine;
using System.IO;
using Talk;


namespace Talk
{
    public class UIParentTalkListItemNew : MonoBehaviour
    {
        public UILabel lblName;
        public UILabel lblIndex;

        private string talkName;
        private int talkIndex;
        private string talkId;

        private UIButton uiButton;
        private string csvPath;
        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// index is only displayed; id is what GotoTalk matches against talkList entries.
        /// </summary>
        public void setContent(int index, string id, string talkName)
        {
            talkIndex = index;
            talkId = id;

            this.talkName = talkName;

            lblName.text = UIUtil.LabelTextBold(this.talkName);
            lblIndex.text = UIUtil.LabelTextBold(talkIndex + "");
        }

        public void GotoTalk()
        {

            if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
            {
                UIParentComfirm.instance.ShowComfirm("获得更专业的内容服务需先登录，\r\n是否登录？", null, LoginAndGoTalk, "暂不登录", "立即登录");
            }
            else
            {
                // Linear search by id; if no entry matches, curentTalkIndex keeps its previous
                // value.
                for (int i = 0; i < ParentTalkManage.GetInstance().talkList.Length(); i++)
                {
                    if (ParentTalkManage.GetInstance().talkList.getValueByIndex(i).id == talkId)
                    {
                        ParentTalkManage.GetInstance().curentTalkIndex = i;
                        break;
                    }
                }
                // Saved as the key scene so later flows can return to this list.
                ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
                UIParentTalkIntro.fromType = 0;
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
            }
        }
        private void LoginAndGoTalk()
        {
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
        }

        public void LoadCsvFile(string url, string path)
        {
            // The cached copy is named by the directory plus the URL's hash code: if that file
            // exists it is read locally, otherwise the CSV is downloaded.
            if (!File.Exists(path + url.GetHashCode()))
            {

                StartCoroutine(CvsFileUtil.DownLoadCsvFromWeb(url, path));
            }
            else
            {
                StartCoroutine(CvsFileUtil.LoadFromLocal(url, path));
            }
        }

    }
}
