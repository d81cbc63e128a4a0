/*
 * Sends HTTP POST requests to a fixed service base URL through one scene component and hands the
 * JSON reply to a callback. Awake registers the component as the static instance used by Post, and
 * OnDestroy clears it. Post drops the request with a log when there is no instance or
 * ParentAppConfig.bAlone is set. The request coroutine appends shared client fields to the
 * caller's parameters, then sends them as a form or sends a JSON body instead. A network error
 * shows a tip and skips the callback; otherwise the callback runs even if parsing failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Text;

public class HttpHelper : MonoBehaviour
{
    private const int tran_type = 2;

    public string TargetUrl = "http://203.0.113.10:8083/SDKService/service/";
    /// <summary>
    /// Used only for requests with a JSON body. The Count check in Awake stops the Content-Type key
    /// from being added twice, which Dictionary.Add would reject.
    /// </summary>
    private Dictionary<string, string> headers = new Dictionary<string, string>();

    private static HttpHelper m_Instance = null;
    void Awake()
    {
        m_Instance = this;

        if (headers.Count == 0)
        {
            headers.Add("Content-Type", "application/json");
        }
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    public delegate void OnPostResponse(DictionaryList<string, string> param, JsonData body, string resultCode, string resultMsg, JsonData args);


    public static void Post(string strApi, DictionaryList<string, string> param, JsonParam body, OnPostResponse callback)
    {

        if (m_Instance == null)
        {
            Debug.Log("m_Instance == null");
            return;
        }

        if (!ParentAppConfig.bAlone)
        {
            m_Instance.InnerPost(strApi, param, body, callback);
        }
        else
        {
            //非联网模式，什么都不做
            Debug.Log("非联网模式");
        }
    }

    private void InnerPost(string strApi, DictionaryList<string, string> param, JsonParam body, OnPostResponse callback)
    {
        StartCoroutine(PostRequest_Async(strApi, param, body, callback));
    }

    private IEnumerator PostRequest_Async(string strApi, DictionaryList<string, string> param, JsonParam body, OnPostResponse callback)
    {
        print("PostRequest_Async..." + strApi);

        byte[] postData = null;
        JsonData returnJson = new JsonData();
        string resultCode = string.Empty;
        string resultMsg = string.Empty;

        if (body != null)
        {
            postData = Encoding.UTF8.GetBytes(body.ToJson());
        }
        // Channel, app version, app type and OS type are added on every call. userid is added only
        // when the user has one and the caller didn't set it, and token only when it is non-empty.
        param.Add("channel", ParentStaticData.getInstance().APP_CHANEL);
        param.Add("appversion", Application.version);
        param.Add("apptype", ParentStaticData.getInstance().App_Type);
        param.Add("ostype", ParentStaticData.getInstance().OS_Type);
        if (ParentUser.getInstance().userID != null && ParentUser.getInstance().userID.Length >= 0 && !param.ContainsKey("userid"))
        {
            param.Add("userid", ParentUser.getInstance().userID);
        }
        if (ParentUser.getInstance().Token != null && ParentUser.getInstance().Token.Length > 0)
        {
            param.Add("token", ParentUser.getInstance().Token);
        }
        // The returned URL has no query string, so with a form the parameters travel only as form
        // fields, and with a JSON body they are not part of the request.
        string strUrl = getFianlUrl(strApi, param);

        WWW www = null;

        if (postData == null)
        {
            WWWForm form = new WWWForm();
           
            foreach (string key in param.keyList)
            {
                form.AddField(key, param.getValue(key));
            }
            www = new WWW(strUrl, form);
            Debug.Log(Time.time + "_____________");
            Debug.Log(string.Format("发送Header:{0}", strUrl));
        }
        else
        {
            www = new WWW(strUrl, postData, headers);

            Debug.Log(string.Format("发送Header:{0} 内容:{1}", strUrl, body.ToJson()));
        }

        yield return www;
        // A non-null error goes to HandleError, and the callback is not called for this request.
        if (www.error != null)
        {
            HandleError(www.url, www.error);
        }
        else
        {
            try
            {
                float tt = Time.time;
                Debug.Log(tt + "++++++++++++++++++");
                Debug.Log(string.Format("收到返回消息:{0}", www.text));
                // Expects resultCode and msg at the top level, and passes the data field to the
                // callback, or null when the reply has none or can't be read.
                returnJson = JsonMapper.ToObject(www.text);
                resultCode = returnJson["resultCode"].ToString();
                resultMsg = returnJson["msg"].ToString();
                print("resultCode:" + resultCode + " resultMsg:" + resultMsg);
            }
            catch (Exception ex)
            {
                Debug.LogError(string.Format("解析服务器JSON出错:{0}", ex.Message));
            }

            if (callback != null)
            {
                Debug.Log(strApi + "......callback.....");
                // The callback gets the param list with the added fields and the body's own
                // JsonData instance. resultCode and resultMsg stay empty strings when parsing
                // failed.
                callback(param, body == null ? null : body.JsonData, resultCode, resultMsg, returnJson.IsObject && returnJson.Keys.Contains("data") ? returnJson["data"] : null);
                Debug.Log(strApi + "......callback1.....");
            }
        }
    }

    /// <summary>
    /// Logs the failure, hides the loading view and shows a network-unavailable tip with one
    /// button.
    /// </summary>
    private void HandleError(string strUrl, string strError)
    {
        Debug.LogError(string.Format("HandleError Url:{0} Error:{1}", strUrl, strError));

        String StrApi = GetUrlApi(strUrl);

        UIParentLoading.instance.hide();
        UIParentComfirm.instance.ShowTipsBtn("网络暂不可用", null, "好的");
    }

    private void HandleException(string strUrl, JsonData args)
    {
        String StrApi = GetUrlApi(strUrl);

        UIParentLoading.instance.hide();
        UIParentComfirm.instance.ShowTipsBtn(StrApi + ":" + (String)args["resultCode"], null, "好的");
    }

    /// <summary>
    /// Returns the URL segment after TargetUrl up to the next '/'; e.g. TargetUrl + "user/login"
    /// gives "user". The cut is made at TargetUrl.Length, and the match position is only checked
    /// against -1. With no match or no '/', it logs and returns an empty string.
    /// </summary>
    public String GetUrlApi(String strUrl)
    {
        int nPos = strUrl.IndexOf(TargetUrl);
        if (nPos == -1)
        {
            Debug.LogError(string.Format("找不到{0}", TargetUrl));
        }
        else
        {
            string strApi = strUrl.Substring(TargetUrl.Length);
            nPos = strApi.IndexOf('/');
            if (nPos == -1)
            {
                Debug.LogError("找不到'/'");
            }
            else
            {
                return strApi.Substring(0, nPos);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds TargetUrl + api plus a query of all params, with the token value shown as ***, but
    /// only logs it; the returned string is TargetUrl + api alone. E.g. api "login" with channel=a
    /// and token=x logs ".../login?channel=a&amp;token=***" and returns ".../login".
    /// </summary>
    public string getFianlUrl(string api, DictionaryList<string, string> param)
    {
        string strFinalUrl = string.Empty;
        string strUrl = string.Format("{0}{1}", TargetUrl, api);

        if (param != null && param.Length() > 0)
        {
            for (int i = 0; i < param.Length(); i++)
            {
                string strTemp = i == 0 ? "?{0}={1}" : "&{0}={1}";
                string strPost = string.Format(strTemp, param.keyList[i], param.keyList[i] == "token" ? "***" : param.getValueByIndex(i));
                strUrl += strPost;
            }
        }
        Debug.Log(strUrl);

        strFinalUrl = string.Format("{0}{1}", TargetUrl,api);

        return strFinalUrl;
    }

}
