/// <summary>
/// Holds one tag's word and color, parsed from "word|color" pieces of method link strings.
/// </summary>
public class TagInfo
{
        public string word;
        public string color;

}
