// Stand-in for the YunvaIM voice SDK (YunVaImSDK and its Im...Resp replies), which can't be had here:
// only the members that src/ calls. There is no microphone and no speaker: a recording is an AMR file
// of silent frames as long as the recording lasted (by Time.time), playing reads the file (or fetches
// the url) and takes as long as its frames last, and uploads and downloads are real HTTP through the
// engine's WWW. Every reply comes on a later frame, from a coroutine on a hidden object, as the SDK's
// callbacks come back on Unity's main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace YunvaIM
{
    public class ImThirdLoginResp
    {
        public int result;
        public string msg;
        public string nickName;
        public string userId;
    }

    public class ImRecordStopResp
    {
        public string strfilepath;
        /// <summary>Length of the recording in milliseconds.</summary>
        public uint time;
    }

    public class ImRecordFinishPlayResp
    {
        public int result;
        public string msg;
    }

    public class ImUploadFileResp
    {
        public int result;
        public string msg;
        public string fileurl;
    }

    public class ImDownLoadFileResp
    {
        public int result;
        public string msg;
        public string filename;
    }

    public class YunVaImSDK
    {
        /// <summary>
        /// Where UploadFileRequest posts a file's bytes (the raw body); the reply is {"url": the file's URL}
        /// (stubs/Server's POST /files/upload) or the URL as bare text. Set by the player.
        /// </summary>
        public static string UploadUrl = "http://127.0.0.1:8083/files/upload";

        static YunVaImSDK sdk;
        public static YunVaImSDK instance { get { return sdk ?? (sdk = new YunVaImSDK()); } }

        static readonly byte[] AmrHeader = Encoding.ASCII.GetBytes("#!AMR\n");
        // Payload bytes of an AMR-NB frame by its frame type; each frame also has one header byte and lasts 20 ms.
        static readonly int[] AmrFrameBytes = { 12, 13, 15, 17, 19, 20, 26, 31, 5, 0, 0, 0, 0, 0, 0, 0 };
        const byte AmrNoDataFrame = 0x7C; // frame type 15: no data, heard as silence
        const float MaxRecordSeconds = 60f;

        string dataPath;
        string recordPath;
        float recordStart;

        public int YunVa_Init(uint context, uint appId, string path, bool isTest)
        {
            dataPath = path;
            if (!string.IsNullOrEmpty(path)) Directory.CreateDirectory(path);
            Debug.Log("[YunvaIM] init, app " + appId + ", data in " + path);
            return 0;
        }

        /// <summary>Logs in with the third-party auth JSON ({"nickname":..., "uid":...}); the reply carries both back.</summary>
        public void YunVaOnLogin(string tt, string gameServerId, string[] wildCard, int readStatus, Action<ImThirdLoginResp> response)
        {
            ImThirdLoginResp resp = new ImThirdLoginResp();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(tt ?? ""))
                {
                    resp.nickName = Text(doc.RootElement, "nickname");
                    resp.userId = Text(doc.RootElement, "uid");
                }
                resp.result = string.IsNullOrEmpty(resp.userId) ? 1 : 0;
                resp.msg = resp.result == 0 ? "" : "no uid in the login data";
            }
            catch (JsonException e)
            {
                resp.result = 1;
                resp.msg = "bad login data: " + e.Message;
            }
            Debug.Log("[YunvaIM] login " + (resp.result == 0 ? resp.nickName + " (" + resp.userId + ")" : "failed: " + resp.msg));
            Later(response, resp);
        }

        static string Text(JsonElement obj, string key)
        {
            JsonElement v;
            if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(key, out v)) return null;
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
        }

        public void YunVaLogOut() { Debug.Log("[YunvaIM] logout"); }

        /// <summary>Starts recording into the file at filePath, under the init path when relative (written at once with the AMR header).</summary>
        public void RecordStartRequest(string filePath, string ext = "")
        {
            if (!Path.IsPathRooted(filePath) && !string.IsNullOrEmpty(dataPath)) filePath = Path.Combine(dataPath, filePath);
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(filePath, AmrHeader);
            recordPath = filePath;
            recordStart = Time.time;
            Debug.Log("[YunvaIM] recording to " + filePath);
        }

        /// <summary>Ends the recording: the file gets its silent frames; the reply names the file and its length.</summary>
        public void RecordStopRequest(Action<ImRecordStopResp> response)
        {
            ImRecordStopResp resp = new ImRecordStopResp { strfilepath = "" };
            if (recordPath != null)
            {
                float seconds = Mathf.Clamp(Time.time - recordStart, 0.02f, MaxRecordSeconds);
                int frames = Math.Max(1, (int)Math.Round(seconds * 50f));
                byte[] body = new byte[frames];
                for (int i = 0; i < frames; i++) body[i] = AmrNoDataFrame;
                using (FileStream f = new FileStream(recordPath, FileMode.Append)) f.Write(body, 0, body.Length);
                resp.strfilepath = recordPath;
                resp.time = (uint)(frames * 20);
                Debug.Log("[YunvaIM] recorded " + resp.time + " ms to " + recordPath);
                recordPath = null;
            }
            else Debug.Log("[YunvaIM] stop without a recording");
            Later(response, resp);
        }

        /// <summary>Plays the local file, or else the file at fileUrl; the reply comes when it has played (result 0) or could not (1).</summary>
        public void RecordStartPlayRequest(string filePath, string fileUrl, string ext, Action<ImRecordFinishPlayResp> response)
        {
            Pump().StartCoroutine(Play(filePath, fileUrl, response));
        }

        IEnumerator Play(string filePath, string fileUrl, Action<ImRecordFinishPlayResp> response)
        {
            byte[] sound = null;
            string problem = null;
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath)) sound = File.ReadAllBytes(filePath);
            else if (!string.IsNullOrEmpty(fileUrl))
            {
                WWW www = new WWW(fileUrl);
                yield return www;
                if (string.IsNullOrEmpty(www.error)) sound = www.bytes;
                else problem = www.error;
            }
            else problem = "no file and no url";
            if (sound == null || sound.Length == 0)
            {
                yield return null;
                Debug.Log("[YunvaIM] nothing to play: " + (problem ?? "empty file"));
                Answer(response, new ImRecordFinishPlayResp { result = 1, msg = problem ?? "empty file" });
                yield break;
            }
            float seconds = AmrSeconds(sound);
            Debug.Log("[YunvaIM] playing " + sound.Length + " bytes, " + seconds + " s");
            if (seconds > 0f) yield return new WaitForSeconds(seconds);
            else yield return null;
            Answer(response, new ImRecordFinishPlayResp { result = 0, msg = "" });
        }

        /// <summary>How long an AMR-NB file lasts (20 ms a frame); 0 for anything else.</summary>
        static float AmrSeconds(byte[] data)
        {
            if (data.Length < AmrHeader.Length) return 0f;
            for (int i = 0; i < AmrHeader.Length; i++) if (data[i] != AmrHeader[i]) return 0f;
            int frames = 0;
            for (int pos = AmrHeader.Length; pos < data.Length; frames++)
                pos += 1 + AmrFrameBytes[(data[pos] >> 3) & 0x0F];
            return frames * 0.02f;
        }

        /// <summary>Posts the file's bytes to UploadUrl; the reply carries the URL the server answers with.</summary>
        public void UploadFileRequest(string filePath, string fileId, Action<ImUploadFileResp> response)
        {
            Pump().StartCoroutine(Upload(filePath, fileId, response));
        }

        IEnumerator Upload(string filePath, string fileId, Action<ImUploadFileResp> response)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                yield return null;
                Answer(response, new ImUploadFileResp { result = 1, msg = "no file at '" + filePath + "'", fileurl = "" });
                yield break;
            }
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "Content-Type", "application/octet-stream" },
            };
            WWW www = new WWW(UploadUrl, File.ReadAllBytes(filePath), headers);
            yield return www;
            string url = string.IsNullOrEmpty(www.error) ? UrlOf(www.text) : "";
            if (url.Length == 0)
            {
                string problem = www.error ?? "the server sent no url";
                Debug.Log("[YunvaIM] upload of " + filePath + " failed: " + problem);
                Answer(response, new ImUploadFileResp { result = 1, msg = problem, fileurl = "" });
                yield break;
            }
            Debug.Log("[YunvaIM] uploaded " + filePath + " to " + url);
            Answer(response, new ImUploadFileResp { result = 0, msg = "", fileurl = url });
        }

        /// <summary>The file URL in the upload reply, {"url": ...} as the stand-in backend answers.</summary>
        static string UrlOf(string reply)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(reply))
                    return Text(doc.RootElement, "url") ?? "";
            }
            catch (JsonException) { return ""; }
        }

        /// <summary>Fetches the url into the file at filePath; the reply names the file.</summary>
        public void DownLoadFileRequest(string url, string filePath, string fileId, Action<ImDownLoadFileResp> response)
        {
            Pump().StartCoroutine(Download(url, filePath, response));
        }

        IEnumerator Download(string url, string filePath, Action<ImDownLoadFileResp> response)
        {
            if (string.IsNullOrEmpty(url))
            {
                yield return null;
                Answer(response, new ImDownLoadFileResp { result = 1, msg = "no url", filename = "" });
                yield break;
            }
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error) || www.bytes.Length == 0)
            {
                string problem = www.error ?? "empty reply";
                Debug.Log("[YunvaIM] download of " + url + " failed: " + problem);
                Answer(response, new ImDownLoadFileResp { result = 1, msg = problem, filename = "" });
                yield break;
            }
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(filePath, www.bytes);
            Debug.Log("[YunvaIM] downloaded " + url + " to " + filePath);
            Answer(response, new ImDownLoadFileResp { result = 0, msg = "", filename = filePath });
        }

        // ---- replies on a later frame ----

        static YunVaImPump pump;

        static YunVaImPump Pump()
        {
            if (pump == null)
            {
                GameObject go = new GameObject("YunVaImSDK");
                UnityEngine.Object.DontDestroyOnLoad(go);
                pump = go.AddComponent<YunVaImPump>();
            }
            return pump;
        }

        static void Answer<T>(Action<T> response, T resp)
        {
            if (response != null) response(resp);
        }

        static void Later<T>(Action<T> response, T resp)
        {
            if (response != null) Pump().StartCoroutine(NextFrame(response, resp));
        }

        static IEnumerator NextFrame<T>(Action<T> response, T resp)
        {
            yield return null;
            response(resp);
        }
    }

    /// <summary>The hidden object's behaviour that runs the SDK's coroutines.</summary>
    class YunVaImPump : MonoBehaviour { }
}
