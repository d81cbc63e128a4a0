/*
 * Shows a numbered link row in bold. The index is zero-based and shown plus one, and the
 * background grows by the name's height beyond two lines.
 */
using UnityEngine;

public class UIParentLinkItem : MonoBehaviour 
{
    public UILabel lb_LinkName;
    public UILabel lb_Index;
    public UITexture texture_Bg;
    void Start () {
	
	}

    public void SetContent(int index, string linkName)
    {
        lb_Index.text = UIUtil.LabelTextBold((index + 1) + "");
        
        lb_LinkName.text = UIUtil.LabelTextBold(linkName);
        float dis = lb_LinkName.localSize.y - 2 * (lb_LinkName.fontSize + lb_LinkName.spacingY);
        if (dis > 0)
        {
            texture_Bg.height = texture_Bg.height + (int)dis;
        }


    }
}
