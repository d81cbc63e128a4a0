/*
 * Parses one comma-separated dialogue row into a tree node. The row's fields are the scene id, the
 * node id, the talk script, the question, the choices, the handle spec, the handle parameter and
 * the role. initNodeWithStr splits the row and then hands the talk field to TalkContentDeal and
 * the choice field to ChoiceContentDeal. Those two methods fill contentList and childNodeList, so
 * both lists are created just before the matching call. Because the row is split on ',', no field
 * can itself contain a comma.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Talk
{
    public class ParentTalkTreeNode
    {
        public string sceneId;
        public string nodeId;
        private string talkContent;
        public List<ParentTalkItemBase> contentList;
        public string questionContent;
        private string choiceContent;
        public List<ParentTalkChoiseItem> childNodeList;
        public int currentTalkIndex;
        public string[] handleTypes;
        public string handleParam;
        public string role;
        public string[] buttonNames;
        private static Dictionary<string, int> dd;

        /// <summary>
        /// The row needs at least nine comma-separated fields: fields 0 to 6 and field 8 are read,
        /// and field 7 is not read. An empty row throws an exception.
        /// </summary>
        public void initNodeWithStr(string s)
        {
            string[] ar = s.Split(',');
            if (String.IsNullOrEmpty(s))
            {
                throw new Exception("对话内容为空");
            }
            string[] strarr = s.Split(',');
            sceneId = strarr[0];
            nodeId = strarr[1];
            talkContent = strarr[2];
            // Created before TalkContentDeal, which adds to this list.
            contentList = new List<ParentTalkItemBase>();
            TalkContentDeal();
            questionContent = strarr[3];
            // Created before ChoiceContentDeal, which adds to this list.
            childNodeList = new List<ParentTalkChoiseItem>();
            choiceContent = strarr[4];
            ChoiceContentDeal();

            // A handle field of exactly "1" sets a single handle type and leaves buttonNames null.
            // Any other value is a list of "name:type" pairs separated by '|'.
            if (strarr[5] == "1")
            {
                handleTypes = new string[1];
                handleTypes[0] = "1";
            }
            else
            {
                // Empty '|' entries are dropped. For example, "Next:2|Back:3" gives buttonNames
                // ["Next","Back"] and handleTypes ["2","3"]. Every remaining entry needs a ':' or
                // indexing [1] fails.
                string[] strli = strarr[5].Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                buttonNames = new string[strli.Length];
                handleTypes = new string[strli.Length];
                for (int i = 0; i < strli.Length; i++)
                {
                    buttonNames[i] = strli[i].Split(':')[0];
                    handleTypes[i] = strli[i].Split(':')[1];
                }
            }
            

            handleParam = strarr[6];
            role = strarr[8];

        }

        /// <summary>
        /// Each '|' entry is "text:picture:nodeId" and becomes one child choice; later,
        /// ParentTalkTree resolves nodeId to a node. Every entry needs all three parts. An empty
        /// field only logs a message and leaves childNodeList empty.
        /// </summary>
        private void ChoiceContentDeal()
        {
            if (String.IsNullOrEmpty(choiceContent))
            {
                UnityEngine.Debug.Log("对话无选项");
            }
            else
            {
                string[] choiceCollect = choiceContent.Split('|');
                for (int i = 0; i < choiceCollect.Length; i++)
                {
                    string[] choiceItem = choiceCollect[i].Split(':');
                    ParentTalkChoiseItem choice = new ParentTalkChoiseItem();
                    choice.content = choiceItem[0];
                    choice.picUrl = choiceItem[1];
                    choice.nodeId = choiceItem[2];
                    childNodeList.Add(choice);
                }
            }
        }

        /// <summary>
        /// The talk field is a '|'-separated list of entries, each split on ':' with a type code
        /// first. Code "1" is speech, "2" is narration and "4" is a tip. Code "3" and any unknown
        /// code add nothing to contentList. A null field throws an exception.
        /// </summary>
        private void TalkContentDeal()
        {
            if (talkContent != null)
            {
                string[] talkCollect = talkContent.Split('|');
                for (int i = 0; i < talkCollect.Length; i++)
                {
                    string[] talkItem = talkCollect[i].Split(':');

                    string talkType = talkItem[0];
                    switch (talkType)
                    {
                        // Speech needs at least three ':' parts: type, role and spoken text. An
                        // optional fourth part holds the inner thought.
                        case "1":
                            ParentTalkItemSpeak talkSpeak = new ParentTalkItemSpeak();
                            talkSpeak.type = talkItem[0];
                            talkSpeak.role = talkItem[1];
                            if (String.IsNullOrEmpty(talkItem[2]))
                            {
                                talkSpeak.talkContent = null;
                            }
                            else
                            {
                                talkSpeak.talkContent = new ParentTalkItemContent();
                                // Spoken text is '_'-separated as
                                // expression_content_picture_sound, and missing trailing parts
                                // stay null. For example, "smile_Hi_p2" sets expression "smile",
                                // content "Hi" and picture "p2", with no sound.
                                string[] ss1 = talkItem[2].Split('_');
                                switch (ss1.Length)
                                {
                                    case 4:
                                        talkSpeak.talkContent.soundUrl = ss1[3];
                                        talkSpeak.talkContent.picUrl = ss1[2];
                                        talkSpeak.talkContent.content = ss1[1];
                                        talkSpeak.talkContent.expression = ss1[0];
                                        break;
                                    case 3:
                                        talkSpeak.talkContent.picUrl = ss1[2];
                                        talkSpeak.talkContent.content = ss1[1];
                                        talkSpeak.talkContent.expression = ss1[0];
                                        break;
                                    case 2:
                                        talkSpeak.talkContent.content = ss1[1];
                                        talkSpeak.talkContent.expression = ss1[0];
                                        break;
                                    case 1:
                                        talkSpeak.talkContent.expression = ss1[0];
                                        break;
                                    default:
                                        break;
                                }
                                talkSpeak.talkContent.content = UIUtil.LineFeedDeal(talkSpeak.talkContent.content);
                            }

                            // Exactly three parts, or an empty fourth part, means there is no
                            // inner thought.
                            if (talkItem.Length == 3)
                            {
                                talkSpeak.thinkContent = null;
                            }
                            else if (String.IsNullOrEmpty(talkItem[3]))
                            {
                                talkSpeak.thinkContent = null;
                            }
                            else
                            {

                                talkSpeak.thinkContent = new ParentTalkItemThinking();
                                // The thought's order differs from speech:
                                // content_picture_sound_showType. For example, "Hmm_p3" sets the
                                // text "Hmm" and the picture id "p3".
                                string[] ss2 = talkItem[3].Split('_');
                                switch (ss2.Length)
                                {
                                    case 4:
                                        talkSpeak.thinkContent.asideShowType = ss2[3];
                                        talkSpeak.thinkContent.asideSoundId = ss2[2];
                                        talkSpeak.thinkContent.asidePicId = ss2[1];
                                        talkSpeak.thinkContent.asideContent = ss2[0];
                                        break;
                                    case 3:
                                        talkSpeak.thinkContent.asideSoundId = ss2[2];
                                        talkSpeak.thinkContent.asidePicId = ss2[1];
                                        talkSpeak.thinkContent.asideContent = ss2[0];
                                        break;
                                    case 2:
                                        talkSpeak.thinkContent.asidePicId = ss2[1];
                                        talkSpeak.thinkContent.asideContent = ss2[0];
                                        break;
                                    case 1:
                                        talkSpeak.thinkContent.asideContent = ss2[0];
                                        break;
                                    default:
                                        break;
                                }
                                talkSpeak.thinkContent.asideContent = UIUtil.LineFeedDeal(talkSpeak.thinkContent.asideContent);
                            }
                            contentList.Add(talkSpeak);

                            break;
                        case "2":
                            // Narration reads type:text:picture:sound by position, so "2:Hello:p1"
                            // gives text "Hello", picture "p1" and no sound. More than four parts
                            // fall to default and set nothing.
                            ParentTalkItemAside talkAside = new ParentTalkItemAside();
                            switch (talkItem.Length)
                            {
                                case 4:
                                    talkAside.soundUrl = talkItem[3];
                                    talkAside.picUrl = talkItem[2];
                                    talkAside.content = talkItem[1];
                                    talkAside.type = talkItem[0];
                                    break;
                                case 3:
                                    talkAside.picUrl = talkItem[2];
                                    talkAside.content = talkItem[1];
                                    talkAside.type = talkItem[0];
                                    break;
                                case 2:
                                    talkAside.content = talkItem[1];
                                    talkAside.type = talkItem[0];
                                    break;
                                case 1:
                                    talkAside.type = talkItem[0];
                                    break;
                                default:
                                    break;
                            }
                            talkAside.content = UIUtil.LineFeedDeal(talkAside.content);
                            contentList.Add(talkAside);
                            break;
                        case "3":
                            break;
                        case "4":
                            // Tips read type:text:showTime. Their picUrl and soundUrl are not set
                            // by this parser. More than three parts set nothing.
                            ParentTalkItemTips talkTips = new ParentTalkItemTips();
                            switch (talkItem.Length)
                            {
                                case 3:
                                    talkTips.showTime = talkItem[2];
                                    talkTips.content = talkItem[1];
                                    talkTips.type = talkItem[0];
                                    break;
                                case 2:
                                    talkTips.content = talkItem[1];
                                    talkTips.type = talkItem[0];
                                    break;
                                case 1:
                                    talkTips.type = talkItem[0];
                                    break;
                                default:
                                    break;
                            }
                            talkTips.content = UIUtil.LineFeedDeal(talkTips.content);
                            contentList.Add(talkTips);
                            break;
                        default:
                            break;
                    }
                }

            }
            else
            {
                throw new Exception("对话内容为空");
            }
        }

        private List<ParentTalkItemBase> handleStrArray(string s)
        {
            List<ParentTalkItemBase> ls = new List<ParentTalkItemBase>();
            if (s.Trim().Length > 0)
            {

                string[] ss = s.Split('|');
                for (int i = 0; i < ss.Length; i++)
                {
                    ParentTalkItemBase item = new ParentTalkItemBase();

                }
            }
            return ls;
        }
    }
}
