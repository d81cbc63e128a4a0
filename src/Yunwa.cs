/*
 * Lazily created singleton wrapping the IM SDK for voice messages: initialization, login,
 * recording to .amr files under persistentDataPath, upload, download and playback. Steps pass
 * state through the current* fields. record sets the name and ID, and the stop-record callback
 * stores the recorded path and sends event "110". upload then sends that path and ID, and its
 * callback stores the returned URL and sends event "111". For this reason upload depends on a
 * finished stopRecord, and the SDK calls follow init and login.
 */
using YunvaIM;
using System.IO;

using UnityEngine;

public class Yunwa
{
    public const int APP_ID = 0;

    static Yunwa instance = null;

    /// <summary>
    /// The instance is created on first call and reused afterwards.
    /// </summary>
    public static Yunwa getInstance()
    {
        if (instance == null)
        {
            instance = new Yunwa();
        }
        return instance;
    }

    public string currentFilePath = string.Empty;
    public string currentFileName = string.Empty;
    public string currentFileID = string.Empty;

    public string currentFileUrl = string.Empty;


    public void init()
    {

        Debug.Log("...UNITY_ANDROID...");
        // An init state of 0 means success, and any other value is only logged.
        int initState = YunVaImSDK.instance.YunVa_Init(0u, (uint)APP_ID, Application.persistentDataPath, false);

        if (initState == 0)
        {
            Debug.Log("初始化成功...");
        }
        else
        {
            Debug.Log("初始化失败...");
        }
    }

    public void login()
    {
        // The login payload is a JSON string built with string.Format, where the doubled braces
        // produce literal braces.
        string authbuffer = string.Format("{{\"nickname\":\"{0}\", \"uid\":\"{1}\"}}", ParentUser.getInstance().nickName, ParentUser.getInstance().userID);
        string[] roomIDList = new string[2];
        roomIDList[0] = "0x001";
        roomIDList[1] = "0x002";

        // The result arrives asynchronously in LoginResponse.
        YunVaImSDK.instance.YunVaOnLogin(authbuffer, "0", roomIDList, 0, LoginResponse);
    }

    private void LoginResponse(ImThirdLoginResp data)
    {
        if (data.result == 0)
        {
            setInfo(string.Format("login success,nickname:{0},userID:{1}", data.nickName, data.userId));
        }
        else
        {
            // On failure the numeric result code is placed in front of the SDK's message.
            setInfo(data.result + string.Format("Login error：{0}", data.msg));
        }
    }

    public void logout()
    {
        YunVaImSDK.instance.YunVaLogOut();
    }

    public void record(string _fileName,string _fileID)
    {
        currentFileName = _fileName;
        currentFileID = _fileID;
        // The recording file is named after _fileName with an .amr extension.
        string savepath = string.Format("{0}/{1}.amr", Application.persistentDataPath, currentFileName);
        YunVaImSDK.instance.RecordStartRequest(savepath, string.Empty);
    }

    public void stopRecord()
    {
        YunVaImSDK.instance.RecordStopRequest(StopRecordResponse);
    }

    private void StopRecordResponse(ImRecordStopResp data)
    {
        // An empty path leaves currentFilePath unchanged and sends no event.
        if (!string.IsNullOrEmpty(data.strfilepath))
        {
            currentFilePath = data.strfilepath;
            setInfo("stop record:" + currentFilePath);
            ParentEventManager.Instance.SendEvent("110", null);
        }
    }

    private UISpriteAnimation soundAni;
    public void PlayRecordNative()
    {
        // Plays the file from the last recording. soundAni remains whatever the last PlayRecordUrl
        // call set, so its reset may still apply.
        YunVaImSDK.instance.RecordStartPlayRequest(currentFilePath, string.Empty, string.Empty, PlayRecordResp);
    }
    public void PlayRecordUrl(string _fileUrl,UISpriteAnimation soundAni)
    {
        // soundAni is kept for the completion callback, which pauses it and resets its sprite.
        this.soundAni = soundAni;
        currentFileUrl = _fileUrl;
        Debug.Log("url:" + currentFileUrl);
        YunVaImSDK.instance.RecordStartPlayRequest(string.Empty, currentFileUrl, string.Empty, PlayRecordResp);
    }

    private void PlayRecordResp( ImRecordFinishPlayResp data)
    {
        if (data.result == 0)
        {
            Debug.Log("play success");
            setInfo("play success");
            // The playing flag is cleared on both success and failure. The animation is reset only
            // on success.
            UIParentGsblHard.isPlaying = false;
            if (soundAni != null)
            {
                soundAni.Pause();
                soundAni.GetComponent<UISprite>().spriteName = "喇叭图标-1";
            }
        }
        else
        {
            Debug.Log("play fail");
            setInfo("play fail");
            UIParentGsblHard.isPlaying = false;
        }
    }

    public void upload()
    {
        // currentFilePath and currentFileID come from the last record/stopRecord cycle.
        YunVaImSDK.instance.UploadFileRequest(currentFilePath, currentFileID, uploadResult);
    }

    private void uploadResult(ImUploadFileResp data1)
    {
        if (data1.result == 0)
        {
            // The uploaded file's URL is kept in currentFileUrl for later playback or download.
            currentFileUrl = data1.fileurl;
            Debug.Log("上传成功:"+currentFileUrl);
            ParentEventManager.Instance.SendEvent("111", null);
        }
        else
        {
            Debug.Log("上传失败");
        }
    }

    public void download(string _fileUrl,string _fileID)
    {
        currentFileUrl = _fileUrl;
        currentFileID = _fileID;
        // Downloaded files are named after the file ID, so the same ID overwrites the same local
        // .amr path.
        currentFileName = _fileID;
        string path = string.Format("{0}/{1}.amr", Application.persistentDataPath, currentFileName);
        YunVaImSDK.instance.DownLoadFileRequest(currentFileUrl, path, currentFileID, downloadResponese);
    }

    private void downloadResponese(ImDownLoadFileResp data)
    {

        if (data.result == 0)
        {
            // Success is only logged, and no event or state change follows.
            Debug.Log("下载成功:"+data.filename);
            

        }
        else
        {
            Debug.Log("下载失败");
        }
    }

    private bool FileExit(string filePath)
    {
        FileInfo fInfo = new FileInfo(filePath);
        return fInfo.Exists;
    }

    private void DeleteFile(string filePath)
    {
        File.Delete(filePath);
    }

    private void setInfo(string content)
    {
        Debug.Log(content);
    }
}
