/*
 * Loads one intro description from line-based text into a shared instance: one line each for the
 * title, the detail, the button string, the talk type, the result type, two page flags and a
 * button list. GetInstance lazily creates the single object that every caller shares.
 * GetDataFromTxt fills its fields in place, so values from an earlier call stay wherever a "#"
 * line leaves a field untouched.
 */
using System;

namespace Talk
{
    public class ParentTalkInfor
    {
        public string title;
        public string detail;
        public string btString;
        public string talkType;
        public string resultType;
        public string isShowIntroPage;
        public string isShowResultPage;
        public DictionaryList<string, string> buttonList;

        public static ParentTalkInfor instance = null;

        public static ParentTalkInfor GetInstance()
        {
            if (instance == null)
            {
                instance = new ParentTalkInfor();
            }
            return instance;
        }

        /// <summary>
        /// Expects at least eight non-blank lines separated by "\r\n"; blank lines are dropped
        /// before indexing, so one blank line moves every later field up one slot. For title,
        /// detail and the button list, "#" means no value.
        /// </summary>
        public void GetDataFromTxt(string s)
        {
            string[] ss = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (ss[0] != "#")
            {
                title = ss[0];
            }
            if (ss[1] != "#")
            {
                detail = ss[1];
            }

            btString = ss[2];

            talkType = ss[3];
            resultType = ss[4];
            isShowIntroPage = ss[5];
            isShowResultPage = ss[6];


            // Each '|' entry is "label:key" and is stored under the key. For example,
            // "Start:1|Skip:2" adds key "1" with value "Start" and key "2" with value "Skip".
            if (ss[7] != "#")
            {
                string[] str = ss[7].Split('|');
                buttonList = new DictionaryList<string, string>();
                for (int i = 0; i < str.Length; i++)
                {
                    string[] ss2 = str[i].Split(':');
                    string str1 = ss2[0];
                    string str2 = ss2[1];
                    buttonList.Add(str2, str1);

                }
            }

        }

    }
}
