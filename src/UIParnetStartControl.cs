/*
 * Start-up screen: logs the app start, saves the app version in PlayerPrefs, then either quits on
 * the user's choice when there is no network, moves on to the first page, or requests update info.
 * If update info was already fetched, the first page loads after half a second; otherwise
 * NetTest.update is called and event "17" decides the path. Update type 1 offers update or cancel,
 * type 2 offers only the update button and never leaves this scene, and any other type goes to the
 * first page. Update text uses '|' as a line separator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIParnetStartControl : MonoBehaviour
{
    public GameObject introductionBanner;
    public GameObject defaultTexture;

    // Use this for initialization
    void Start()
    {
        LogRecord.appStartLog();
        PlayerPrefs.SetString("VERSION", Application.version);

        introductionBanner.SetActive(false);
        defaultTexture.SetActive(true);

        // The handler is registered before the network check so that a reply to the request below
        // is never missed.
        ParentEventManager.Instance.AddEvent("17", clientUpdateReturn);
        if (!CommonUtil.internetEnabled())
        {
            UIParentComfirm.instance.ShowTipsBtn("手机没有联网，请设置.",closeApp);
            return;
        }

        if(ParentApp.getInstance().isGetUpdate)
        {
            StartCoroutine(LoadFisrtpage());
        }
        else 
        {
            NetTest.update();
        }
    }

    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("17", clientUpdateReturn);
    }

    void closeApp()
    {
        Application.Quit();
    }

	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator LoadFisrtpage()
    {
        yield return new WaitForSeconds(0.5f);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
    }

    private void clientUpdateReturn(string strEvent,string args)
    {
        if (ParentApp.getInstance().updateType == 1)
        {
            UIParentComfirm.instance.ShowComfirm(ParentApp.getInstance().updateInfo.Replace("|", "\r\n"), openUpdateURL, cancelUpdate);
        }
        else if (ParentApp.getInstance().updateType == 2)
        {
            UIParentComfirm.instance.ShowTipsBtn(ParentApp.getInstance().updateInfo.Replace("|", "\r\n"), openUpdateURL);
        }
        else
        {
            StartCoroutine(LoadFisrtpage());            
        }
    }

    public void openUpdateURL()
    {
        Application.OpenURL(ParentApp.getInstance().updateUrl);
    }

    public void cancelUpdate()
    {
        StartCoroutine(LoadFisrtpage());
    }
}
