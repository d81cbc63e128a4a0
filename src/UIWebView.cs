/*
 * Scene that hosts a UniWebView and shows either a URL or an HTML string, according to static
 * fields set by CommonUtil before the scene loads. Start sets the header, then loads the URL when
 * WebMode is 1 and the HTML for any other value. The view keeps a top margin of one thirteenth of
 * the screen height and 5 pixels on the other sides, and it is hidden while the app is paused and
 * shown again on resume.
 */
using UnityEngine;

public class UIWebView : MonoBehaviour {
    public UniWebView webView;
    public static string webViewUrl;

    public static int WebMode = 1; // 1 for url, 2 for html content
    public static string htmlContent = string.Empty;

    public GameObject goLeft;
    public GameObject goRight;

    public Camera currentCamera;

	// Use this for initialization
	void Start () {
        UIParentHeader.getInstance().setHeader(1, string.Empty, true);
        if (WebMode == 1)
        {
            print(webViewUrl);
            openUrl(webViewUrl);
        }
        else {
            print(htmlContent);
            openHtml(htmlContent);        
        }
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void openUrl(string urlStr)
    {
        webView.url = urlStr;
        
        webView.backButtonEnable = false;
        
        Vector3 posLeft =  currentCamera.WorldToScreenPoint(goLeft.transform.position);
        Vector3 posRight = currentCamera.WorldToScreenPoint(goRight.transform.position);
        int leftWidth = 0;
        int rightWidth = 0;
		
        leftWidth = 5;
        rightWidth = leftWidth;
        
        // With a screen height of 1300 the top inset is 100, leaving room for the header set in
        // Start.
        webView.insets = new UniWebViewEdgeInsets(UniWebViewHelper.screenHeight / 13, leftWidth, 5, rightWidth);
        
        webView.Load();
        webView.Show();

    }

    void openHtml(string htmlStr)
    {
        webView.backButtonEnable = false;
        webView.insets = new UniWebViewEdgeInsets(Screen.height/13, 5, 5, 5);
		
		webView.LoadHTMLString(htmlStr, "");		
        webView.Show();
    }

    void openUrl_new(string urlStr) {
        GameObject viewObject = GameObject.Find("WebView");

        if (viewObject == null)
        {
            viewObject = new GameObject("WebView");
        }
        UniWebView webView = viewObject.AddComponent<UniWebView>();
        webView.OnLoadComplete += OnLoadComplete;
        webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        webView.toolBarShow = true;
        webView.backButtonEnable = true;
        webView.url = urlStr;
        webView.Load();
        webView.Show();
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {

        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }

    /// <summary>
    /// Portrait keeps a 180-pixel top gap; any other orientation uses 5 on all sides.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        if (orientation == UniWebViewOrientation.Portrait)
        {
            return new UniWebViewEdgeInsets(180, 5, 5, 5);
        }
        else
        {
            return new UniWebViewEdgeInsets(5, 5, 5, 5);
        }
    }

    void OnApplicationPause(bool isPause)
    {
        // Checks the status of the bool 'isPause'.
        if (isPause)
        {
            // The view is hidden and shown together with the app's pause state, so it must already
            // exist when the app is paused.
            webView.Hide();
            //游戏暂停 一切停止 
            Debug.Log("游戏暂停 一切停止");
        }
        else
        {
            webView.Show();
            //游戏开始  万物生机
            Debug.Log("游戏开始  万物生机");
        }
    }
}
