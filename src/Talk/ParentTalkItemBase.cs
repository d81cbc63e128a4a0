/*
 * Common base for dialogue entries, plus the speech payload used by speaking entries.
 */
namespace Talk
{
    public class ParentTalkItemBase
    {
        public string type;
        public ParentTalkItemBase() { }
    }


    public class ParentTalkItemContent
    {
        public string content;
        public string picUrl;
        public string soundUrl;
        public string expression;
        public ParentTalkItemContent() { }
    }


}
