/*
 * Tip dialogue entry with text and a display-time value.
 */
namespace Talk
{
    public class ParentTalkItemTips : ParentTalkItemBase
    {
        public string content;
        public string picUrl;
        public string soundUrl;
        public string showTime;
        public ParentTalkItemTips() { }
    }
}
