/*
 * Parses one resource row of the form "id,type,url", for example "r1,pic,a.png".
 */
namespace Talk
{
    public class ParentTalkResDown
    {
        public string resourseId;
        public string resourseType;
        public string resourseUrl;
        public ParentTalkResDown() { }

        public static ParentTalkResDown instance = null;

        public static ParentTalkResDown GetInstance()
        {
            if (instance == null)
            {
                instance = new ParentTalkResDown();
            }
            return instance;
        }

        /// <summary>
        /// Needs at least three comma-separated fields. A URL that contains a comma is cut at that
        /// comma.
        /// </summary>
        public void GetData(string s)
        {
            string[] ss = s.Split(',');
            resourseId = ss[0];
            resourseType = ss[1];
            resourseUrl = ss[2];
        }

    }
}
