/*
 * Builds the result page for a finished talk. Start prepares the cache directory and subscribes to
 * event "301". It then loads the talk's CSV, downloaded or cached when
 * UIParentTalkIntro.flagLaoWang is set and bundled otherwise. The event calls RefeshUI, which
 * stacks one section per result title from index 3 on and fills each with solution text. It sizes
 * the background texture from the summed label heights and adds one bottom button per
 * ParentTalkInfor.buttonList entry, placed from those heights.
 */
using UnityEngine;
using System.IO;
using Talk;

namespace Talk
{
    public class UIParentTalkResultNew : MonoBehaviour
    {
        public GameObject resultContentPre;

        //total ParentTalkResult
        public GameObject prefabsParent;

        private string csvPath;

        public Texture[] buttomButtonTextures;
        public GameObject buttomButtonPrefab;
        /// <summary>
        /// Height threshold, in the same units as heght1, above which extra background room is
        /// added for the bottom buttons.
        /// </summary>
        private int buttonPostionFlag = 830;

        /// <summary>
        /// Running total of the detail-label heights of sections already added; each new section is
        /// shifted down by it.
        /// </summary>
        float heght1;

        // Use this for initialization
        void Start()
        {
            csvPath = Application.persistentDataPath + "/TalkContentNewTxt/";
            if (!Directory.Exists(csvPath))
                Directory.CreateDirectory(csvPath);

            // Registered before the load: the bundled file (LoadFile) sends "301" at once.
            ParentEventManager.Instance.AddEvent("301", LoadRefreshUI);

            if (UIParentTalkIntro.flagLaoWang)
            {
                LoadCsvFile(ParentTalkManage.GetInstance().currentTalkBaseData.talkCsvFileUrl, csvPath);
            }
            else
            {
                LoadFile();
            }

            //header的显示
            UIParentHeader.getInstance().setHeader(1, ParentTalkInfor.GetInstance().title, true, null, GotoTalkList);
        }

        public void OnDestroy()
        {
            ParentEventManager.Instance.RemoveEvent("301", LoadRefreshUI);
        }

        void Update() 
        {
        }

        public void RefeshUI()
        {
            ParentTalkResultManage.GetInstance().InitResult();
            Debug.Log(ParentTalkInfor.GetInstance().resultType + "*******************");
            // For "2", each section gathers text from every contentList entry after HandleResult
            // processes userSelectList. For "1", only the first allList entry is used. Any other
            // value adds nothing.
            if (ParentTalkInfor.GetInstance().resultType == "2")
            {
                ParentTalkResultManage.GetInstance().HandleResult(ParentTalkManage.GetInstance().userSelectList);

                // Titles before index 3 are not shown as sections.
                for (int i = 3; i < ParentTalkResultManage.GetInstance().title.Length; i++)
                {
                    // Sections start at y -45 and step 200 per title, plus the heights already
                    // stacked. With a first detail label 120 high, the second section sits at -45
                    // - 200 - 120 = -365.
                    GameObject contPre = NGUITools.AddChild(prefabsParent, resultContentPre);

                    ///根据栏目名字显示
                    contPre.transform.FindChild("TitleLabel").GetComponent<UILabel>().text = ParentTalkResultManage.GetInstance().title[i];

                    ///栏目框排序输出
                    contPre.transform.localPosition = new Vector3(0, -45 - (i - 3) * 200 - heght1, 0);
                    contPre.gameObject.SetActive(true);

                    ///将List中的所有选择节点的解决方案列表，依次添加到栏目上。
                    for (int j = 0; j < ParentTalkResultManage.GetInstance().contentList.Length () ; j++) {
                        // One line is appended per contentList entry, holding that entry's
                        // solution under the current title, so the label grows with the number of
                        // selections.
                        contPre.transform.FindChild("detailLabel").GetComponent<UILabel> ().text += UIUtil.LineFeedDeal ( ParentTalkResultManage.GetInstance().contentList.getValueByIndex ( j ).solutionList.getValue ( ParentTalkResultManage.GetInstance().title[i] ) + "\r\n");
                    }
                    // Read after the text is filled, so the height reflects the final label.
                    heght1 += contPre.transform.FindChild("detailLabel").GetComponent<UILabel>().height;
                }
                //不是很长的时候底图固定一屏
                if (heght1 < 830f)
                {
                    // Short content keeps a fixed 1752-high background.
                    prefabsParent.GetComponent<UITexture>().height = 1752;
                }
                else
                {
                    // Longer content uses the label total plus 118 per title: heght1 900 with 6
                    // titles gives 900 + 708 = 1608.
                    prefabsParent.GetComponent<UITexture>().height = (int)heght1 + 118 * (ParentTalkResultManage.GetInstance().title.Length);
                }
                if (heght1 > buttonPostionFlag)
                {
                    UnityEngine.Debug.Log(heght1 + ":" + prefabsParent.GetComponent<UITexture>().height);
                    // Adds 180 per bottom button once content passes 830; two buttons turn 1608
                    // into 1968.
                    prefabsParent.GetComponent<UITexture>().height += ParentTalkInfor.GetInstance().buttonList.Length() * 180;
                }

                for (int i = 0; i < ParentTalkInfor.GetInstance().buttonList.Length(); i++)
                {
                    Debug.Log(ParentTalkInfor.GetInstance().buttonList.keyList[i]);
                    UIParentTalkResultButton button = NGUITools.AddChild(prefabsParent, buttomButtonPrefab).GetComponent<UIParentTalkResultButton>();
                    // Textures are matched to buttons by position, so buttomButtonTextures needs
                    // at least as many entries as buttonList.
                    button.GetComponent<UITexture>().mainTexture = buttomButtonTextures[i];
                    button.SetContent(ParentTalkInfor.GetInstance(), ParentTalkInfor.GetInstance().buttonList.keyList[i]);
                    // The button keyed "1" is hidden when the current talk is the last one in
                    // talkList.
                    if ((ParentTalkManage.GetInstance().curentTalkIndex == ParentTalkManage.GetInstance().talkList.Length() - 1) && (ParentTalkInfor.GetInstance().buttonList.keyList[i] == "1"))
                    {
                        button.gameObject.SetActive(false);
                    }

                    //选项的几个选项
                    if (ParentTalkInfor.GetInstance().buttonList.Length() > 1)
                    {
                        Debug.Log(heght1);
                        // With several buttons, short content puts them at fixed spots 160 apart,
                        // starting at -1208. Longer content places them from the background's
                        // bottom less 550: height 1968 puts button 0 at -1418 and button 1 at
                        // -1578.
                        if (heght1 <= 768)
                        {
                            button.transform.localPosition = new Vector3(0, -(1208 + i * 160), 0);
                        }
                        else
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height + i * 160 - 550), 0);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.Log(prefabsParent.GetComponent<UITexture>().height);
                        // A single button sits 180 above the background's bottom edge; with height
                        // 1752 it lands at -1572.
                        if (prefabsParent.GetComponent<UITexture>().height <= 1752)
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height - 180), 0);
                        }
                        else
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height - 180), 0);
                        }

                    }
                }


            }
            else if (ParentTalkInfor.GetInstance().resultType == "1") 
            {
                // Uses the same layout as the "2" branch, but without HandleResult and with text
                // from allList.
                for (int i = 3; i < ParentTalkResultManage.GetInstance().title.Length; i++)
                {
                    GameObject contPre = NGUITools.AddChild(prefabsParent, resultContentPre);

                    ///根据栏目名字显示
                    contPre.transform.FindChild("TitleLabel").GetComponent<UILabel>().text = ParentTalkResultManage.GetInstance().title[i];

                    ///栏目框排序输出
                    contPre.transform.localPosition = new Vector3(0, -45 - (i - 3) * 200 - heght1, 0);
                    contPre.gameObject.SetActive(true);

                    ///将List中的所有选择节点的解决方案列表，依次添加到栏目上。
                    UILabel label = contPre.transform.FindChild("detailLabel").GetComponent<UILabel>();
                    // Only the first allList entry supplies text, so each section gets one
                    // solution block.
                    label.text += UIUtil.LineFeedDeal(ParentTalkResultManage.GetInstance().allList.getValueByIndex(0).solutionList.getValue(ParentTalkResultManage.GetInstance().title[i])) + "\r\n";

                    heght1 += contPre.transform.FindChild("detailLabel").GetComponent<UILabel>().height;
                }
                //不是很长的时候底图固定一屏
                if (heght1 < 830f)
                {
                    prefabsParent.GetComponent<UITexture>().height = 1752;
                }
                else
                {
                    prefabsParent.GetComponent<UITexture>().height = (int)heght1 + 118 * (ParentTalkResultManage.GetInstance().title.Length);
                }


                if (heght1 > buttonPostionFlag)
                {
                    UnityEngine.Debug.Log(heght1 + ":" + prefabsParent.GetComponent<UITexture>().height);
                    prefabsParent.GetComponent<UITexture>().height += ParentTalkInfor.GetInstance().buttonList.Length() * 180;
                }

                UnityEngine.Debug.Log(heght1 + ":" + prefabsParent.GetComponent<UITexture>().height);

                for (int i = 0; i < ParentTalkInfor.GetInstance().buttonList.Length(); i++)
                {
                    UIParentTalkResultButton button = NGUITools.AddChild(prefabsParent, buttomButtonPrefab).GetComponent<UIParentTalkResultButton>();
                    button.GetComponent<UITexture>().mainTexture = buttomButtonTextures[i];
                    button.SetContent(ParentTalkInfor.GetInstance(), ParentTalkInfor.GetInstance().buttonList.keyList[i]);
                    if ((ParentTalkManage.GetInstance().curentTalkIndex == ParentTalkManage.GetInstance().talkList.Length() - 1) && (ParentTalkInfor.GetInstance().buttonList.keyList[i] == "1"))
                    {
                        button.gameObject.SetActive(false);
                    }

                    //选项的几个选项
                    if (ParentTalkInfor.GetInstance().buttonList.Length() > 1)
                    {
                        if (heght1 <= 768)
                        {
                            button.transform.localPosition = new Vector3(0, -(1208 + i * 160), 0);
                        }
                        else
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height + i * 160 - 550), 0);
                        }
                    }
                    else
                    {
                        if (prefabsParent.GetComponent<UITexture>().height <= 1752)
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height - 180), 0);
                        }
                        else
                        {
                            button.transform.localPosition = new Vector3(0, -(prefabsParent.GetComponent<UITexture>().height - 180), 0);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Handler for event "301"; its arguments are ignored.
        /// </summary>
        public void LoadRefreshUI(string args, string args1)
        {
            RefeshUI();
        }

        public void LoadFile()
        {
            // Reads the bundled talk file instead of a downloaded one.
            CvsFileUtil.GetFromLocal("对话文件");
        }
        public void LoadCsvFile(string url, string path)
        {
            // The cache file name is the directory plus the URL's hash code; its presence decides
            // local load versus download.
            if (!File.Exists(path + url.GetHashCode()))
            {

                StartCoroutine(CvsFileUtil.DownLoadCsvFromWeb(url, path));
            }
            else
            {
                StartCoroutine(CvsFileUtil.LoadFromLocal(url, path));
            }
        }
        public void GotoTalkList()
        {
            // Used as the header's back action.
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkListNew);
        }

    }
}
