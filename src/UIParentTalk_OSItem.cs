/*
 * Fills a thought bubble and grows it for wrapped text. Flags 1 to 4 pick the bubble sprite from
 * pappaoNames. Flags 2 and 4 also lift the bubble 47 units and show roleName as the role sprite.
 */
using UnityEngine;

public class UIParentTalk_OSItem : MonoBehaviour
{
    public UILabel lb_OS;
    public UISprite spr_PaoPao;
    public UISprite spr_Role;
    private static string[] pappaoNames = new string[] { "泡泡-右向", "泡泡-右横向", "泡泡-左向", "泡泡-左横向" };

    private int index;
    public UITexture texture_Bg;

    // Use this for initialization
    void Start()
    {
        index = 0;
    }

    public void SetContent(int flag, string os, string roleName = null)
    {
        // Callers in UIParentTalkNew pass 1 to 4; a flag of 0 or less would index below the array.
        index = flag - 1;
        if (index < 4)
        {
            spr_PaoPao.spriteName = pappaoNames[index];
            if (index == 1 || index == 3)
            {
                Vector3 vecPappao = spr_PaoPao.transform.localPosition;
                spr_PaoPao.transform.localPosition = new Vector3(vecPappao.x, vecPappao.y + 47, vecPappao.z);
                spr_Role.spriteName = roleName;
                spr_Role.gameObject.SetActive(true);
            }
            else
                spr_Role.gameObject.SetActive(false);
        }

        lb_OS.text = os;

        // Height beyond one line of text. With font 30, spacing 10 and a 120-high label this is
        // 80: the background grows by 80 and the bubble sprite moves down 80, while itemY gets +80
        // and then -90, ending 10 lower.
        float switchY = lb_OS.localSize.y - (lb_OS.fontSize + lb_OS.spacingY);
        if (switchY > 0)
        {
            texture_Bg.height += (int)switchY;
            UIParentTalkNew.itemY += switchY;
            Vector3 vecPaoPao = spr_PaoPao.transform.localPosition;
            spr_PaoPao.transform.localPosition = new Vector3(vecPaoPao.x, vecPaoPao.y - switchY, vecPaoPao.z);
            UIParentTalkNew.itemY -= switchY + 10;
        }
        // The collider is 2000 wide and 45 taller than the grown background.
        texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
    }


}
