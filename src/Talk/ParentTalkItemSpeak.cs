/*
 * Speaking dialogue entry: a role, optional spoken content and an optional inner thought, each
 * parsed from '_'-separated parts.
 */
using UnityEngine;

namespace Talk
{
    public class ParentTalkItemSpeak : ParentTalkItemBase
    {
        public string role;
        public ParentTalkItemContent talkContent;
        public ParentTalkItemThinking thinkContent;
        public ParentTalkItemSpeak() { }
    }

    public class ParentTalkItemThinking
    {
        public string asideContent;
        public string asidePicId;
        public string asideSoundId;
        public string asideShowType;
        public ParentTalkItemThinking() { }
    }

}
