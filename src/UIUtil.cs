/*
 * Text helpers for labels: wrapping in [b] tags, replacing markers, turning "|" and "^" into line
 * breaks, and splitting on colons.
 */
using Talk;
public class UIUtil
{
    /// <summary>
    /// 字体加粗
    /// </summary>
    /// <param name="_content"></param>
    /// <returns></returns>
    public static string LabelTextBold(string _content)
    {
        string content;
        content = "[b]" + _content + "[/b]";
        return content;
    }
    /// <summary>
    /// 替换标记符（换行）
    /// </summary>
    /// <param name="content"></param>
    /// <param name="sign1"></param>
    /// <param name="sign2"></param>
    /// <returns></returns>
    public static string LabelChangeLine(string content, string sign1, string sign2)
    {
        return content.Replace(sign1, sign2);
    }
    /// <summary>
    /// 控制台上换行控制
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string LineFeedDeal(string str)
    {
        // Each "|" becomes one CRLF and each "^" two, so "a|b^c" becomes "a\r\nb\r\n\r\nc". The
        // markers don't overlap, so the order of the two replacements doesn't matter.
        str = str.Replace("|", "\r\n");
        str = str.Replace("^", "\r\n\r\n");
        return str;
    }
    /// <summary>
    /// 切割字符串
    /// </summary>
    /// <param name="strs"></param>
    /// <returns></returns>
    public static string[] MySqlit(string strs)
    {
        // Splits on ':' and keeps empty fields, cutting off the text before each colon until none
        // is left; e.g. "a::b" gives ["a","","b"]. When the remaining text is exactly ":", two
        // empty fields are added, so ":" gives ["",""] and "a:" gives ["a","",""]. Text with no
        // colon comes back as one element.
        string text = strs;
        DictionaryList<int, string> dictionaryList = new DictionaryList<int, string>();
        int index = 0;
        while (true)
        {
            int num;
            if ((num = text.IndexOf(':')) == -1)
            {
                dictionaryList.Add(++index, text);
                break;
            }
            if (num == 0)
            {
                dictionaryList.Add(++index, string.Empty);
                if (text.Length == 1)
                {
                    dictionaryList.Add(++index, string.Empty);
                    break;
                }
                text = text.Substring(num + 1);
            }
            else
            {
                dictionaryList.Add(++index, text.Substring(0, num));
                text = text.Substring(num + 1);
            }
        }
        // The int keys only count up from 1; values are read back by position, so the array keeps
        // the split order.
        string[] array = new string[dictionaryList.Length()];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = dictionaryList.getValueByIndex(i);
        }
        return array;
    }
}
