/*
 * Parses one comma-separated result row into ids and a set of titled solution texts. Column 2 is
 * not read, and minScore and maxScore are not set here.
 */
using System;

namespace Talk
{
    public class ParentTalkResultItem
    {
        public string sceneID;
        public string resultID;
        public int minScore;
        public int maxScore;
        public DictionaryList<string, string> solutionList = new DictionaryList<string, string>();

        /// <summary>
        /// Pairs each header title from column 3 onward with the same column of the row. For
        /// example, titles "a,b,c,Advice" with row "s1,r1,x,Rest" give Advice → "Rest". The row
        /// needs at least as many columns as titleData.
        /// </summary>
        public void InitNodeStr(string s, string[] titleData)
        {
            string[] str = s.Split(',');
            sceneID = str[0];
            resultID = str[1];
            for (int i = 3; i < titleData.Length; i++)
            {
                string solutionTitle = titleData[i];
                string solutionContent = str[i];
                solutionList.Add(solutionTitle, solutionContent);
            }
        }
    }
}
