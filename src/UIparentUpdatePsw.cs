/*
 * Offers two ways to change the login password: Start wires the phone-code and old-password
 * buttons, hides the loading indicator and sets the header, and each button shows the indicator
 * after asking for its scene.
 */
using UnityEngine;

public class UIparentUpdatePsw : MonoBehaviour
{
    public GameObject phoneButton;//手机验证码找回按钮

    public GameObject originButton;//原密码找回按钮

    void Start()
    {
        UIEventListener.Get(phoneButton).onClick = ThroughPhone;
        UIEventListener.Get(originButton).onClick = UseOriginPsw;
        UIParentLoading.instance.hide();
        UIParentHeader.getInstance().setHeader(1, "修改登录密码", true, null, null);
    }

    void Update()
    {

    }

    public void UseOriginPsw(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrowOrijinPsw);
        UIParentLoading.instance.show();
    }
    public void ThroughPhone(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_ThroughPhone);
        UIParentLoading.instance.show();
    }
}
