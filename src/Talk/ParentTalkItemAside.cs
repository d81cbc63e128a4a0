/*
 * Narration dialogue entry holding text, a picture id and a sound id.
 */
using UnityEngine;

namespace Talk
{
    public class ParentTalkItemAside : ParentTalkItemBase
    {
        public string content;
        public string picUrl;
        public string soundUrl;
        public ParentTalkItemAside() { }
    }
}
