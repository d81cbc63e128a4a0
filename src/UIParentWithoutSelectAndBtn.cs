/*
 * Shows a talk line with no button. When the text runs past two lines, it grows the background and
 * lowers the shared UIParentTalkNew.itemY by the overflow.
 */
using UnityEngine;
using Talk;

public class UIParentWithoutSelectAndBtn : MonoBehaviour
{

    public UILabel lb_Content;
    public UITexture texture_Bg;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 传值,设置UI界面中显示的不带选择的对话
    /// </summary>
    /// <param name="content">Content.</param>
    public void SetContent(string content)
    {
        lb_Content.text = content;
        // Uses the same two-line allowance as UIParentWithoutSelect.
        float changeHeght = lb_Content.localSize.y - 2 * (lb_Content.fontSize + lb_Content.spacingY);
        if (changeHeght > 0)
        {
            texture_Bg.height = (int)(texture_Bg.height + changeHeght);
            UIParentTalkNew.itemY -= changeHeght;
        }
    }
}
