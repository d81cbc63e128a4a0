// Stand-in for the app's backend server (the "SDKService" that HttpHelper.TargetUrl points at), which
// can't be had here. It listens on 127.0.0.1 only, answers every path that src/ posts and does the real
// work in memory while it runs (users, tokens, SMS codes, tests, plans, games, tasks). Its content is
// data.json beside it; "$BASE" in that file becomes http://127.0.0.1:<port>.
//
// Start:  dotnet run --project stubs/Server -- [port]         (port defaults to 8083)
// API:    POST http://127.0.0.1:<port>/SDKService/service/<area>/<action>, form fields (UTF-8).
//         Reply: HTTP 200, {"resultCode":"100000" or an error code,"msg":...,"data":...}.
// Files:  GET  /files/<any>.png     blank placeholder PNG        GET /files/<any>.mp3  placeholder sound
//         GET  /files/page.html     page for webview/OpenURL     GET /files/<name>     talk files and
//                                                                talk-tree CSVs of data.json "files" (CRLF)
//         POST /files/upload        recording upload: the file's bytes as the raw request body;
//                                   the reply is {"url":"http://127.0.0.1:<port>/files/rec/<n>"}, and GET
//                                   of that url returns the same bytes.
// Every request is logged to stdout with its reply code. SMS codes (and reset passwords) are printed
// there too, as no SMS can be sent.
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using F = System.Collections.Generic.Dictionary<string, string>;

/// <summary>
/// Answers the app's backend calls from memory. Main loads data.json with its base placeholder
/// filled in and builds Routes through AddRoutes, then handles one HttpListener request at a time.
/// Serve passes each API path's form fields to its route handler and wraps the returned R as
/// resultCode, msg and data, always with HTTP 200, even for error codes. Paths under /files/ go to
/// ServeFile, which stores uploaded bodies in a list and returns them by their 1-based number, then
/// looks in data.json's files, then falls back to generated PNG and MP3 bytes. Per-user state sits
/// in static dictionaries keyed by the user id joined with "|" to a game, test, scheme or scene id.
/// Uid picks that id from a known userid, userId or token before using the raw field, and
/// GameResult, shared by the game result routes, checks the game type, scores "choices" and stores
/// the result per game and per scene for lesson/lastGameResult.
/// </summary>
record R(string Code, string Msg, JsonNode Data);

class User { public string Id, Tel, Pwd; public Dictionary<string, JsonNode> P = new(); }
class Plan { public string Id, Uuid, User, SchemeId, CourseId, CourseTitle, Name, NeedDo, FromType, Created, LastDay, Status = "0"; public List<int> Done = new(); }
class TaskSt { public int Total, Cont; public string Last; }

static class Program
{
    static string Base;
    static JsonObject D;
    static readonly Dictionary<string, Func<F, R>> Routes = new();
    static readonly Dictionary<string, User> Users = new(), Guests = new(), ByTel = new();
    static readonly Dictionary<string, string> Tokens = new(), Sms = new(), EasyChoice = new();
    static readonly Dictionary<string, JsonObject> Results = new(), Last = new();
    static readonly List<Plan> Plans = new();
    static readonly Dictionary<string, List<(string Score, string Date)>> Scores = new();
    static readonly HashSet<string> DoneGames = new(), Played = new(), MethodsDone = new();
    static readonly Dictionary<string, (string Url, string Vid)> Records = new();
    static readonly Dictionary<string, SortedDictionary<int, TaskSt>> Tasks = new();
    static readonly List<byte[]> Uploads = new();
    static int nextUser = 10001, nextPlan = 1;
    static readonly byte[] PngBytes = Png(), Mp3Bytes = Mp3();
    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly StringSplitOptions NoEmpty = StringSplitOptions.RemoveEmptyEntries;
    static string Today => DateTime.Now.ToString("yyyy-MM-dd");
    static string Yesterday => DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8083;
        Base = "http://127.0.0.1:" + port;
        D = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")).Replace("$BASE", Base)).AsObject();
        AddRoutes();
        var http = new HttpListener();
        http.Prefixes.Add(Base + "/");
        http.Start();
        Console.WriteLine($"stand-in backend: {Base}/SDKService/service/ ({Routes.Count} paths), files under {Base}/files/");
        while (true)
        {
            var ctx = http.GetContext();
            try { Serve(ctx); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); try { ctx.Response.Abort(); } catch { } }
        }
    }

    static void Serve(HttpListenerContext ctx)
    {
        var req = ctx.Request;
        string path = req.Url.AbsolutePath, time = DateTime.Now.ToString("HH:mm:ss");
        using var ms = new MemoryStream();
        req.InputStream.CopyTo(ms);
        byte[] body = ms.ToArray();
        const string api = "/SDKService/service/";
        if (path.StartsWith(api))
        {
            var f = Form(Encoding.UTF8.GetString(body));
            string route = path[api.Length..].Trim('/');
            R r;
            try { r = Routes.TryGetValue(route, out var h) ? h(f) : Err("100404", "unknown path"); }
            catch (Exception e) { Console.WriteLine(e); r = Err("100099", "server error: " + e.Message); }
            var o = new JsonObject { ["resultCode"] = r.Code, ["msg"] = r.Msg, ["data"] = r.Data?.DeepClone() };
            Console.WriteLine($"{time} {req.HttpMethod} {route} -> {r.Code}" + (f.TryGetValue("logtype", out var lt) ? " logtype=" + lt : ""));
            Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(o.ToJsonString(Json)));
        }
        else
        {
            int status = path.StartsWith("/files/") ? ServeFile(ctx, path["/files/".Length..], body) : Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            Console.WriteLine($"{time} {req.HttpMethod} {path} -> {status}");
        }
    }

    static int ServeFile(HttpListenerContext ctx, string name, byte[] body)
    {
        if (name == "upload" && ctx.Request.HttpMethod == "POST")
        {
            Uploads.Add(body);
            var url = new JsonObject { ["url"] = Base + "/files/rec/" + Uploads.Count };
            return Send(ctx, 200, "application/json", Encoding.UTF8.GetBytes(url.ToJsonString()));
        }
        if (name.StartsWith("rec/") && int.TryParse(name[4..], out var n) && n >= 1 && n <= Uploads.Count)
            return Send(ctx, 200, "application/octet-stream", Uploads[n - 1]);
        if (D["files"][name] is JsonArray lines)
            return Send(ctx, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(string.Join("\r\n", lines.Select(S)) + "\r\n"));
        if (name.EndsWith(".png")) return Send(ctx, 200, "image/png", PngBytes);
        if (name.EndsWith(".mp3")) return Send(ctx, 200, "audio/mpeg", Mp3Bytes);
        if (name.EndsWith(".html"))
            return Send(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"></head><body><h3>Stand-in page</h3><p>占位页面</p></body></html>"));
        return Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
    }

    static int Send(HttpListenerContext c, int status, string type, byte[] b)
    {
        c.Response.StatusCode = status;
        c.Response.ContentType = type;
        c.Response.ContentLength64 = b.Length;
        c.Response.OutputStream.Write(b);
        c.Response.Close();
        return status;
    }

    // ---- helpers ----
    static F Form(string s)
    {
        var d = new F();
        foreach (var kv in s.Split('&', NoEmpty))
        {
            int i = kv.IndexOf('=');
            d[Dec(i < 0 ? kv : kv[..i])] = i < 0 ? "" : Dec(kv[(i + 1)..]);
        }
        return d;
    }
    static string Dec(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
    static R Ok(JsonNode d = null) => new("100000", "success", d);
    static R Err(string code, string msg) => new(code, msg, null);
    static string G(F f, string k) => f.TryGetValue(k, out var v) ? v : "";
    static string S(JsonNode n) => n?.ToString();
    static JsonObject O(params (string K, JsonNode V)[] kv) { var o = new JsonObject(); foreach (var (k, v) in kv) o[k] = v; return o; }
    static JsonObject Pick(JsonNode src, params string[] keys) { var o = new JsonObject(); foreach (var k in keys) o[k] = src[k]?.DeepClone(); return o; }
    static JsonArray A(IEnumerable<JsonNode> items) => new(items.ToArray());
    static JsonArray Arr(string key) => D[key].AsArray();
    static JsonNode Find(JsonNode arr, string key, string id) => arr.AsArray().FirstOrDefault(x => S(x[key]) == id);
    static JsonNode Band(string key, int v) => Arr(key).Last(b => (int)b["min"] <= v);
    static int Pct(int a, int n) => n == 0 ? 0 : a * 100 / n;
    static List<string[]> Pairs(string s) => s.Split('|', NoEmpty).Select(x => x.Split(':')).ToList();
    static bool IsTel(string t) => t.Length == 11 && t[0] == '1' && t.All(char.IsAsciiDigit);
    static bool IsPwd(string p) => p.Length is >= 6 and <= 12 && p.All(char.IsAsciiLetterOrDigit);
    static R BadPwd() => Err("100001", "密码需为6-12位字母或数字");
    // The SMS code that login/smsSend issued for the phone, then the new password's rule; null when both hold.
    static R CodeAndPwd(F f, string tel, string pwd) =>
        !Sms.TryGetValue(tel, out var code) || code != G(f, "checkcode").Trim() ? Err("100005", "验证码错误") : IsPwd(pwd) ? null : BadPwd();
    static string Code6() => Random.Shared.Next(100000, 1000000).ToString();
    static string FileUrl(JsonNode x) => Base + "/files/" + S(x["file"]);

    static User Usr(F f)
    {
        foreach (var k in new[] { "userid", "userId" }) if (Users.TryGetValue(G(f, k), out var u)) return u;
        return Tokens.TryGetValue(G(f, "token"), out var id) ? Users[id] : null;
    }
    // The id that per-user state is kept under: the known user's, else the id the client sent.
    static string Uid(F f) => Usr(f)?.Id ?? (G(f, "userid") != "" ? G(f, "userid") : G(f, "userId"));
    static User NewUser(string tel, string pwd)
    {
        var u = new User { Id = (nextUser++).ToString(), Tel = tel, Pwd = pwd };
        foreach (var k in new[] { "userPic", "ageType1", "ageType2" }) u.P[k] = 0;
        Users[u.Id] = u;
        if (tel != null) ByTel[tel] = u;
        return u;
    }
    static JsonObject Token(User u) { var t = Guid.NewGuid().ToString("N"); Tokens[t] = u.Id; return O(("userId", u.Id), ("token", t)); }

    static readonly string[] ProfileKeys = { "userName", "userPic", "ageType1", "ageType2", "sex", "childBirth", "childNickname", "parentSex", "guide" };
    static readonly Dictionary<string, string> FormToProfile = new() { ["username"] = "userName", ["userpic"] = "userPic", ["agetype1"] = "ageType1", ["agetype2"] = "ageType2", ["sex"] = "sex", ["parentsex"] = "parentSex", ["childbirth"] = "childBirth", ["childnickname"] = "childNickname", ["guide"] = "guide" };
    static readonly HashSet<string> IntKeys = new() { "userPic", "ageType1", "ageType2", "sex", "parentSex", "guide" };

    static JsonObject Profile(User u)
    {
        var o = new JsonObject();
        foreach (var k in ProfileKeys) o[k] = u != null && u.P.TryGetValue(k, out var v) ? v.DeepClone() : null;
        o["tel"] = u?.Tel;
        string id = (u?.Id ?? "") + "|";
        var tasks = u == null ? new() : TasksOf(u.Id);
        int score = 10 * (DoneGames.Count(x => x.StartsWith(id)) + MethodsDone.Count(x => x.StartsWith(id)) + Results.Keys.Count(x => x.StartsWith(id)) + tasks.Values.Sum(t => t.Total));
        var stars = Scores.Where(kv => kv.Key.StartsWith(id)).SelectMany(kv => kv.Value).Select(s => int.Parse(s.Score)).ToList();
        o["userScore"] = score;
        o["level"] = 1 + score / 100;
        o["persist"] = tasks.Values.Select(Cont).DefaultIfEmpty(0).Max();
        o["satisfaction"] = stars.Count == 0 ? 50 : Math.Clamp((int)((stars.Average() + 1) * 20), 0, 100);
        return o;
    }

    static SortedDictionary<int, TaskSt> TasksOf(string uid)
    {
        if (!Tasks.TryGetValue(uid, out var t))   // a new user holds the first three cards
            Tasks[uid] = t = new(Arr("taskIds").Take(3).ToDictionary(x => (int)x, _ => new TaskSt()));
        return t;
    }
    static int Cont(TaskSt t) => t.Last == Today || t.Last == Yesterday ? t.Cont : 0;

    static JsonObject Course(JsonNode c, string uid)
    {
        var o = Pick(c, "id", "type", "title", "titlePic", "urlPic", "url", "detail", "evaluateId", "serviceName", "ageGroup", "status", "urlType", "showStatus", "firstDoQuestionSort", "copingStrategies", "sceneRec", "demoClass", "methodIds");
        if (S(c["type"]) == "1")   // "1" a plan of this course is active, "2" its test is done, "0" neither
            o["status"] = Plans.Any(p => p.User == uid && p.Status == "0" && p.CourseId == S(c["id"])) ? "1" : Results.ContainsKey(uid + "|" + S(c["evaluateId"])) ? "2" : "0";
        return o;
    }
    static IEnumerable<JsonNode> AllCourses => D["courses"].AsObject().SelectMany(kv => kv.Value.AsArray());

    // Method ids of a needDo / methodId link string ("link:m1_tag|c&tag|c,m2||link2:m3"), one per day.
    static List<string> Days(string needDo) =>
        needDo.Split("||", NoEmpty).SelectMany(l => l.Split(':', NoEmpty)[1].Split(',', NoEmpty)).Select(m => m.Split('_')[0]).Distinct().ToList();
    static JsonObject PlanJson(Plan p)
    {
        var days = Days(p.NeedDo);
        return O(("id", p.Id), ("schemeId", p.SchemeId), ("uuid", p.Uuid), ("schemeFrom", "1"),
            ("haveDone", p.Done.Count == 0 ? null : string.Join(",", p.Done)), ("needDo", p.NeedDo), ("courseId", p.CourseId),
            ("courseTitle", p.CourseTitle), ("fromType", p.FromType), ("name", p.Name), ("status", p.Status),
            ("toadyMethodStatus", p.Status != "0" || p.LastDay == Today ? "1" : "0"),
            ("methodId", p.Done.Count < days.Count ? days[p.Done.Count] : ""), ("createTime", p.Created));
    }

    static JsonArray Items(JsonNode arr, F f, params string[] keys)
    {   // content for a play; with "choices" (a review) only the items that the progress names
        var ids = G(f, "choices") is var c && c != "" ? Pairs(c).Select(p => p[0]).ToHashSet() : null;
        return A(arr.AsArray().Where(x => ids == null || ids.Contains(S(x["id"]))).Select(x => (JsonNode)Pick(x, keys)));
    }
    // The rows of a talk-tree CSV along the chosen path "n1@n2..." from its root, or null if that is
    // no path of the tree (column childCol holds a row's child ids).
    static List<string[]> Walk(string file, int root, int childCol, string path)
    {
        var rows = D["files"][file].AsArray().Skip(1).Select(l => S(l).Split(',')).ToDictionary(c => c[1]);
        var list = new List<string[]>();
        var at = rows[root.ToString()];
        foreach (var n in path.Split('@', NoEmpty))
        {
            if (!at[childCol].Split('|').Contains(n)) return null;
            list.Add(at = rows[n]);
        }
        return list;
    }

    // Checks the game, computes its result from "choices", marks the game done and keeps the result
    // (also per scene) for lesson/lastGameResult.
    static R GameResult(F f, string type, Func<string, string, JsonObject> compute, string scene = null)
    {
        var g = Find(Arr("games"), "id", G(f, "gameid"));
        if (g == null || S(g["type"]) != type) return Err("100001", "游戏不存在");
        string uid = Uid(f);
        if (uid == "") return Err("100002", "用户不存在");
        var res = compute(uid, G(f, "choices"));
        if (res == null) return Err("100001", "答案格式不正确");
        string key = uid + "|" + S(g["id"]);
        DoneGames.Add(key);
        Last[key] = res;
        if (scene != null) { Last[key + "|" + scene] = res; Played.Add(key + "|" + scene); }
        return Ok(res);
    }

    static void AddRoutes()
    {
        // ---- login / user ----
        Routes["login/userAutoLogin"] = f =>
        {
            string uid = G(f, "uid");
            if (uid == "" || !Guests.TryGetValue(uid, out var u)) { u = NewUser(null, null); if (uid != "") Guests[uid] = u; }
            return Ok(Token(u));
        };
        Routes["login/autoLogin"] = f => Tokens.TryGetValue(G(f, "token"), out var id)
            ? Ok(Token(Users[id]))
            : new R("100006", "登录已过期", Token(NewUser(null, null)));   // the client reads userId/token whatever the code
        Routes["login/login"] = f =>
        {
            if (!ByTel.TryGetValue(G(f, "tel").Trim(), out var u)) return Err("100002", "该手机号未注册");
            return u.Pwd != G(f, "password") ? Err("100004", "手机号和密码不匹配") : Ok(Token(u));
        };
        Routes["login/regist"] = f =>
        {
            string tel = G(f, "tel").Trim(), pwd = G(f, "password");
            if (!IsTel(tel)) return Err("100001", "手机号格式不正确");
            if (ByTel.ContainsKey(tel)) return Err("100010", "该手机号已注册");
            if (CodeAndPwd(f, tel, pwd) is R bad) return bad;
            Sms.Remove(tel);
            return Ok(Token(NewUser(tel, pwd)));
        };
        Routes["login/smsSend"] = f =>
        {
            string tel = G(f, "tel").Trim();
            if (!IsTel(tel)) return Err("100001", "手机号格式不正确");
            Sms[tel] = Code6();
            Console.WriteLine($"SMS to {tel}: code {Sms[tel]}");
            return Ok();
        };
        Routes["user/userInfoGet"] = f => Usr(f) is User u ? Ok(Profile(u)) : new R("100002", "用户不存在", Profile(null));
        Routes["user/userInfoUpdate"] = f =>
        {
            var u = Usr(f);
            if (u == null) return Err("100002", "用户不存在");
            var set = new Dictionary<string, JsonNode>();
            foreach (var (form, key) in FormToProfile)
            {
                if (!f.TryGetValue(form, out var v)) continue;
                if (!IntKeys.Contains(key)) set[key] = v;
                else if (int.TryParse(v, out var n) && n >= 0) set[key] = n;
                else return Err("100001", form + " 无效");
            }
            foreach (var kv in set) u.P[kv.Key] = kv.Value;
            return Ok();
        };
        Routes["user/pwdFindBack"] = f =>
        {
            string tel = G(f, "tel").Trim(), pwd = G(f, "password");
            if (!ByTel.TryGetValue(tel, out var u)) return Err("100002", "该手机号未注册");
            if (!f.ContainsKey("password") && !f.ContainsKey("checkcode"))
            {   // the legacy form: a new password goes to the phone by SMS
                u.Pwd = Code6();
                Console.WriteLine($"SMS to {tel}: new password {u.Pwd}");
                return Ok();
            }
            if (CodeAndPwd(f, tel, pwd) is R bad) return bad;
            Sms.Remove(tel);
            u.Pwd = pwd;
            return Ok();
        };
        Routes["user/pwdUpdate"] = f =>
        {
            var u = Usr(f);
            if (u == null || u.Tel == null) return Err("100002", "用户不存在");
            if (u.Pwd != G(f, "oldpwd")) return Err("100004", "原密码不正确");
            if (!IsPwd(G(f, "newpwd"))) return BadPwd();
            u.Pwd = G(f, "newpwd");
            return Ok();
        };

        // ---- startup / home ----
        Routes["client/update"] = f =>
        {   // the client's appversion below minVersion needs a forced update (2), below version an optional one (1)
            var u = D["update"];
            Version.TryParse(G(f, "appversion"), out var v);
            int type = v == null ? 0 : v < Version.Parse(S(u["minVersion"])) ? 2 : v < Version.Parse(S(u["version"])) ? 1 : 0;
            return Ok(O(("updateType", type), ("downloadUrl", S(u["downloadUrl"])), ("content", S(u["content"]))));
        };
        Routes["advertisement/advList"] = f => Ok(D["banners"]);
        Routes["main/scheduleList"] = f =>
        {
            string uid = Uid(f);
            var held = uid == "" ? new() : TasksOf(uid);
            int games = Arr("games").Count(g => DoneGames.Contains(uid + "|" + S(g["id"])));
            int tests = Arr("tests").Count(t => Results.ContainsKey(uid + "|" + S(t["classifyId"])));
            return Ok(A(new JsonNode[] {
                O(("id", S(D["training"]["id"])), ("name", S(D["training"]["name"])), ("schedule", Pct(games, Arr("games").Count) + "%")),
                O(("id", "2"), ("name", "测评"), ("schedule", Pct(tests, Arr("tests").Count) + "%")),
                O(("id", "3"), ("name", "任务"), ("schedule", Pct(held.Values.Count(t => t.Last == Today), held.Count) + "%")) }));
        };
        Routes["recommend/todayRec"] = f => Ok(O(
            ("methods", A(D["todayRec"]["methods"].AsArray().Select(id => (JsonNode)Pick(Find(Arr("methods"), "id", S(id)), "id", "title", "bgPic")))),
            ("pageInfos", A(D["todayRec"]["tests"].AsArray().Select(id => (JsonNode)Pick(Find(Arr("tests"), "classifyId", S(id)), "classifyId", "classifyName"))))));

        // ---- tests ----
        Routes["question/classifyList"] = f => Ok(A(Arr("tests").Select(t => (JsonNode)O(("classifyId", int.Parse(S(t["classifyId"]))), ("classifyName", S(t["classifyName"]))))));
        Routes["question/pageList"] = f =>
        {
            string uid = Uid(f);
            return Ok(A(Arr("tests").Select(t =>
            {
                var o = Pick(t, "classifyId", "classifyName", "description", "type", "pic", "logo", "firstDoQuestionSort", "isTest");
                o["isTest"] = Results.ContainsKey(uid + "|" + S(t["classifyId"])) ? "1" : "0";   // "1": done, shows the result button
                return (JsonNode)o;
            })));
        };
        Routes["question/questionList"] = f =>
        {
            var t = Find(Arr("tests"), "classifyId", G(f, "classifyid"));
            if (t == null) return Err("100001", "测评不存在");
            return Ok(A(t["questions"].AsArray().Select(q => (JsonNode)O(("id", S(q["id"])), ("question", S(q["question"])), ("sort", S(q["sort"])),
                ("answerList", A(q["answerList"].AsArray().Select(a => (JsonNode)Pick(a, "answerId", "answer"))))))));
        };
        Routes["question/questionResult"] = f =>
        {
            string uid = Uid(f), pid = G(f, "pageId");
            var t = Find(Arr("tests"), "classifyId", pid);
            if (t == null) return Err("100001", "测评不存在");
            if (uid == "") return Err("100002", "用户不存在");
            var ch = Pairs(G(f, "choices"));
            if (ch.Count == 0) return Err("100001", "没有答案");
            int sum = 0;   // the answers' scores pick a result band, which names the plan offered
            foreach (var p in ch)
            {
                var q = Find(t["questions"], "id", p[0]);
                var a = q == null || p.Length < 2 ? null : Find(q["answerList"], "answerId", p[1]);
                if (a == null) return Err("100001", "答案无效: " + string.Join(":", p));
                sum += (int)a["score"];
            }
            var band = t["results"].AsArray().Last(b => (int)b["min"] <= sum);
            var sc = Find(Arr("schemes"), "id", S(band["schemeId"]));
            var res = O(("content", S(band["content"])), ("score", sum), ("pageType", "1"), ("advice", S(band["advice"])),
                ("id", S(sc["id"])), ("name", S(sc["name"])), ("isEnd", "1"),
                ("dimension", string.Join(",", t["questions"].AsArray().Select(q => S(q["sort"])))), ("methodId", S(sc["needDo"])));
            Results[uid + "|" + pid] = res;
            return Ok(res);
        };
        Routes["question/getTestResult"] = f => Results.TryGetValue(Uid(f) + "|" + G(f, "pageId"), out var r) ? Ok(r) : Err("100001", "还没有做过这个测评");

        // ---- courses ----
        Routes["course/listCourse"] = f =>
        {
            string uid = Uid(f), type = G(f, "type");
            var o = new JsonObject();
            foreach (var k in new[] { "1", "2", "3" })
                if (type == "" || type == k) o[k] = A(D["courses"][k].AsArray().Select(c => (JsonNode)Course(c, uid)));
            return Ok(o);
        };
        Routes["course/getCourseById"] = f => AllCourses.FirstOrDefault(c => S(c["id"]) == G(f, "courseId")) is JsonNode c ? Ok(Course(c, Uid(f))) : Err("100001", "课程不存在");

        // ---- methods / games list ----
        Routes["method/listMethod"] = f => Ok(A(Arr("methods").Select(m => (JsonNode)Pick(m, "id", "title", "subTitle", "bgPic", "pic", "type", "detail", "isShowDialogue", "buttonMsg", "showStatus", "learnAndUse"))));
        Routes["method/saveUserMethod"] = f =>
        {
            if (Find(Arr("methods"), "id", G(f, "methodid")) == null) return Err("100001", "方法不存在");
            MethodsDone.Add(Uid(f) + "|" + G(f, "methodid"));
            return Ok();
        };
        Routes["gameInfo/listGameInfo"] = f =>
        {
            string uid = Uid(f);
            return Ok(A(G(f, "gameids").Split(',', NoEmpty).Select(id => Find(Arr("games"), "id", id.Trim())).Where(g => g != null).Select(g =>
            {
                var o = Pick(g, "id", "name", "status", "description", "type", "pic", "dialogue_id", "isShowDialogue", "buttonMsg");
                o["status"] = DoneGames.Contains(uid + "|" + S(g["id"])) ? "1" : "0";
                return (JsonNode)o;
            })));
        };

        // ---- schemes (plans) ----
        Routes["scheme/findUserScheme"] = f =>
        {
            string uid = Uid(f), status = G(f, "status") == "1" ? "1" : "0";
            return Ok(A(Plans.Where(p => p.User == uid && p.Status == status).Select(p => (JsonNode)PlanJson(p))));
        };
        Routes["scheme/saveUserScheme"] = f =>
        {
            string uid = Uid(f), sid = G(f, "schemeid");
            var sc = Find(Arr("schemes"), "id", sid);
            if (uid == "") return Err("100002", "用户不存在");
            if (sc == null) return Err("100001", "方案不存在");
            var active = Plans.Where(p => p.User == uid && p.Status == "0").ToList();
            if (active.Any(p => p.SchemeId == sid)) return Err("100011", "该方案正在学习中");
            if (active.Count >= 3) return Err("100012", "最多同时学习三个方案");
            var quality = D["courses"]["1"].AsArray();   // the plan's course: the one sent, else the test's course
            var course = Find(quality, "id", G(f, "courseid")) ?? Find(quality, "evaluateId", G(f, "pageId")) ?? quality[0];
            Plans.Add(new Plan
            {
                Id = (nextPlan++).ToString(), Uuid = Guid.NewGuid().ToString(), User = uid, SchemeId = sid, Name = S(sc["name"]), NeedDo = S(sc["needDo"]),
                CourseId = S(course["id"]), CourseTitle = S(course["title"]), FromType = G(f, "pageType") == "" ? "1" : G(f, "pageType"), Created = Today
            });
            return Ok();
        };
        Routes["scheme/updateUserScheme"] = f =>
        {
            string uid = Uid(f);   // schemeid is the plan's schemeId; at most one active plan has it
            var p = Plans.FirstOrDefault(x => x.User == uid && x.Status == "0" && x.SchemeId == G(f, "schemeid"));
            if (p == null) return Err("100001", "方案不存在或已结束");
            var days = Days(p.NeedDo);
            if (G(f, "methodid") != "" && !days.Contains(G(f, "methodid"))) return Err("100001", "该方法不在方案中");
            p.Done.Add(p.Done.Count + 1);   // one more day done
            p.LastDay = Today;
            bool finished = p.Done.Count >= days.Count;
            if (finished) p.Status = "1";
            return Ok(O(("isFinish", finished ? "1" : "0")));
        };
        Routes["scheme/getSchemeById"] = f => Plans.FirstOrDefault(p => p.Id == G(f, "id")) is Plan p ? Ok(PlanJson(p)) : Err("100001", "方案不存在");
        Routes["scheme/updateSchemeScore"] = f =>
        {
            var p = Plans.FirstOrDefault(x => x.Id == G(f, "id"));
            if (p == null) return Err("100001", "方案不存在");
            if (!int.TryParse(G(f, "schemeScore"), out var s) || s < 0) return Err("100001", "评分无效");
            string key = p.User + "|" + p.SchemeId;
            if (!Scores.ContainsKey(key)) Scores[key] = new();
            Scores[key].Add((s.ToString(), Today));
            return Ok();
        };
        Routes["scheme/getSchemeScoreHistory"] = f =>
        {
            var list = Scores.GetValueOrDefault(Uid(f) + "|" + G(f, "schemeId")) ?? new();   // scores of every plan of this schemeId
            return Ok(O(("schemeScore", list.Count == 0 ? null : string.Join("|", list.Select(x => x.Score))),
                        ("createTime", list.Count == 0 ? null : string.Join("|", list.Select(x => x.Date)))));
        };
        Routes["scheme/deleteScheme"] = f => Plans.RemoveAll(p => p.Id == G(f, "id")) > 0 ? Ok() : Err("100001", "方案不存在");

        // ---- tasks (ids must be rows of the bundled table 任务卡列表) ----
        Routes["task/todayTask"] = f =>
        {
            string uid = Uid(f);
            var held = uid == "" ? new() : TasksOf(uid);
            return Ok(O(("todayTask", A(held.Select(kv => (JsonNode)O(("id", kv.Key), ("doTask", kv.Value.Last == Today ? "1" : "0"),
                        ("totalDay", kv.Value.Total), ("continueDay", Cont(kv.Value)))))),
                        ("allTaskIds", A(Arr("taskIds").Select(x => (JsonNode)(int)x)))));
        };
        Routes["task/taskFinish"] = f =>
        {
            string uid = Uid(f);
            if (uid == "") return Err("100002", "用户不存在");
            if (!int.TryParse(G(f, "taskid"), out var id) || !Arr("taskIds").Any(x => (int)x == id)) return Err("100003", "任务不存在");
            var held = TasksOf(uid);
            if (!held.TryGetValue(id, out var t)) held[id] = t = new TaskSt();
            if (t.Last == Today) return Err("100001", "今天已经完成这个任务了");
            t.Cont = Cont(t) + 1;
            t.Total++;
            t.Last = Today;
            return Ok();
        };

        // ---- games ----
        Routes["gameOne/gameOneContent"] = f => Ok(Items(D["game1"], f, "id", "name", "positiveResolve", "negativeResolve"));
        Routes["gameOne/gameOneResult"] = f => GameResult(f, "1", (uid, c) =>
        {   // c = "id:1|id:2", 1 yes, 2 no; the share of yes picks the parent type
            var ch = Pairs(c);
            if (ch.Count == 0 || ch.Any(p => p.Length < 2 || Find(D["game1"], "id", p[0]) == null || p[1] is not ("1" or "2"))) return null;
            int yes = ch.Count(p => p[1] == "1");
            var b = Band("game1Results", Pct(yes, ch.Count));
            return O(("content", S(b["content"])), ("score", 1 + yes * 4 / ch.Count), ("type", S(b["type"])), ("lastChoice", c));
        });
        Routes["gameTwo/gameTwoContent"] = f => Ok(O(("easyDescription", S(D["game2"]["easyDescription"])), ("diffDescription", S(D["game2"]["diffDescription"])),
            ("contentList", Items(D["game2"]["contentList"], f, "id", "question", "answer1", "answer2", "rightAnswer", "mode", "dialog", "analysis"))));
        Routes["gameResult/game2Result"] = f => GameResult(f, "2", (uid, c) =>
        {   // c = "id:choice:mode|..."; choice 1 is answer1
            var ch = Pairs(c);
            int right = 0;
            foreach (var p in ch)
            {
                var it = Find(D["game2"]["contentList"], "id", p[0]);
                if (it == null || p.Length < 2 || p[1] is not ("1" or "2")) return null;
                if ((p[1] == "1") == (S(it["rightAnswer"]) == S(it["answer1"]))) right++;
            }
            if (ch.Count == 0) return null;
            var b = Band("game2Results", Pct(right, ch.Count));
            return O(("type", S(b["type"])), ("content", S(b["content"])), ("score", right), ("lastChoice", c));
        });
        Routes["gameThree/gameThreeWords"] = f => Ok(A(Arr("game3Words").Select(w => (JsonNode)O(("name", S(w))))));
        // an item's type and words are 1-based places in the client's EMOTION_TYPE and in gameThreeWords
        Routes["gameThree/gameThreeContent"] = f => Ok(Items(D["game3"], f, "id", "question", "type", "words", "point", "analysis"));
        Routes["gameResult/game3Result"] = f => GameResult(f, "3", (uid, c) =>
        {   // c = "id:type@w_w|..."; words are 1-based indices into gameThreeWords, right when they are the item's words (indices too)
            var words = Arr("game3Words");
            var ch = Pairs(c);
            int right = 0;
            foreach (var p in ch)
            {
                var it = Find(D["game3"], "id", p[0]);
                if (it == null || p.Length < 2) return null;
                var tw = p[1].Split('@');
                if (!int.TryParse(tw[0], out var type) || type < 0 || type > 3) return null;
                var picked = new HashSet<string>();
                foreach (var w in tw.Length > 1 ? tw[1].Split('_', NoEmpty) : [])
                {
                    if (!int.TryParse(w, out var i) || i < 1 || i > words.Count) return null;
                    picked.Add(i.ToString());
                }
                if (picked.SetEquals(S(it["words"]).Split('@'))) right++;
            }
            if (ch.Count == 0) return null;
            int pct = Pct(right, ch.Count);
            return O(("score", pct >= 67 ? 3 : pct >= 34 ? 2 : 1), ("content", S(Band("game3Results", pct)["content"])), ("lastChoice", c));
        });
        Routes["gameCase/sceneList"] = f =>
        {
            string key = Uid(f) + "|" + G(f, "gameid") + "|";
            return Ok(A(Arr("txyScenes").Select(s => (JsonNode)O(("id", S(s["id"])), ("name", S(s["name"])),
                ("status", Played.Contains(key + S(s["id"])) ? 1 : 0), ("description", FileUrl(s))))));
        };
        Routes["gameResult/game4Result"] = f =>
        {   // c = "sceneId:n1@n2...", a path from the root 0 of the scene's tree; its node values add up to a band
            var parts = G(f, "choices").Split(':');
            return GameResult(f, "4", (uid, c) =>
            {
                var sc = Find(Arr("txyScenes"), "id", parts[0]);
                var rows = sc == null || parts.Length < 2 || parts[1] == "" ? null : Walk(S(sc["file"]), 0, 5, parts[1]);
                if (rows == null) return null;
                var b = Band("txyResults", rows.Sum(r => int.Parse(r[6])));
                return O(("content", S(b["content"])), ("score", S(b["score"])), ("analysis", S(b["analysis"])), ("lastChoice", c));
            }, parts[0]);
        };
        Routes["gameFive/gameFiveContent"] = f => Ok(Items(D["game5"], f, "id", "name"));
        Routes["gameResult/game5Result"] = f => GameResult(f, "5", (uid, c) =>
        {   // c = "id:type|id:2@w_w"; type 1 (calm) answers give the score in percent
            var ch = Pairs(c);
            if (ch.Count == 0 || ch.Any(p => p.Length < 2 || Find(D["game5"], "id", p[0]) == null || !int.TryParse(p[1].Split('@')[0], out _))) return null;
            int pct = Pct(ch.Count(p => p[1].Split('@')[0] == "1"), ch.Count);
            return O(("content", S(Band("game5Results", pct)["content"])), ("score", pct), ("lastChoice", c));
        });
        Routes["gameSix/gameSixContent"] = f => Ok(D["game6"]["content"]);
        Routes["gameResult/game6Content"] = f => Ok(D["game6"]["learn"]);
        Routes["gameResult/game6Result"] = f => GameResult(f, "6", (uid, c) =>
        {   // c = "c1@c2@c3", right when it is the data's "right"
            var cs = c.Split('@');
            if (cs.Length != 3 || cs.Any(x => !int.TryParse(x, out var n) || n < 1)) return null;
            var o = D["game6"]["result"].DeepClone().AsObject();
            o["isRight"] = c == S(D["game6"]["right"]) ? "1" : "0";
            o["lastChoice"] = c;
            return o;
        });
        Routes["gameCase/caseList"] = f =>
        {
            string uid = Uid(f);
            return Ok(O(
                ("easyMode", A(D["cases"]["easyMode"].AsArray().Select(e =>
                {
                    var o = Pick(e, "id", "name", "description");
                    o["status"] = EasyChoice.ContainsKey(uid + "|" + S(e["id"])) ? 1 : 0;
                    return (JsonNode)o;
                }))),
                ("difficultyMode", A(D["cases"]["difficultyMode"].AsArray().Select(h =>
                {
                    var o = Pick(h, "id", "name", "description", "maleRecordUrl", "femaleRecordUrl");
                    bool has = Records.TryGetValue(uid + "|" + S(h["id"]), out var r);
                    o["userRecordUrl"] = has ? r.Url : "";
                    o["videoId"] = has ? r.Vid : "";
                    o["isValid"] = "";
                    o["status"] = has ? 1 : 0;
                    return (JsonNode)o;
                })))));
        };
        Routes["gameCase/uploadRecordUrl"] = f =>
        {
            string uid = Uid(f), id = G(f, "id");
            var g = Find(Arr("games"), "id", G(f, "gameid"));
            if (uid == "") return Err("100002", "用户不存在");
            if (g == null || S(g["type"]) != "7" || Find(D["cases"]["difficultyMode"], "id", id) == null) return Err("100001", "案例不存在");
            if (G(f, "url") == "") return Err("100001", "录音地址为空");
            Records[uid + "|" + id] = (G(f, "url"), G(f, "videoid"));
            DoneGames.Add(uid + "|" + S(g["id"]));
            return Ok();
        };
        Routes["gameResult/game7Result"] = f => GameResult(f, "7", (uid, c) =>
        {   // easy mode: c = "1" or "2", right when it is the case's answer (4th field of its description)
            var e = Find(D["cases"]["easyMode"], "id", G(f, "sceneid"));
            if (e == null || c is not ("1" or "2")) return null;
            EasyChoice[uid + "|" + G(f, "sceneid")] = c;
            var d = S(e["description"]).Split('|');
            return O(("isRight", c == d[3] ? "1" : "0"), ("content", c == d[3] ? d[4] : d[5]), ("lastChoice", c));
        }, G(f, "sceneid"));
        Routes["lesson/sceneFileUrlGet"] = f => Ok(A(Arr("talkScenes").Select(s => (JsonNode)O(("sceneId", (int)s["sceneId"]), ("name", S(s["name"])), ("picUrl", S(s["picUrl"])), ("url", FileUrl(s))))));
        Routes["gameResult/gameEightResult"] = f => GameResult(f, "8", (uid, c) =>
        {   // c = "sceneId:n2@n3...", a path from the root 1; the last node's resultID names the result text
            var parts = c.Split(':');
            var sc = Arr("talkScenes").FirstOrDefault(s => S(s["sceneId"]) == parts[0]);
            var rows = sc == null || parts.Length < 2 ? null : Walk(S(sc["file"]), 1, 7, parts[1]);
            if (rows == null) return null;
            string rid = rows.Count > 0 ? rows[^1][8] : "0";
            return O(("content", S(D["game8Results"][rid]) ?? "谢谢你的参与"), ("score", rows.Sum(r => int.Parse(r[6]))), ("lastChoice", c));
        }, G(f, "choices").Split(':')[0]);
        Routes["dialogueInfo/listDialogueInfo"] = f =>
        {
            var ids = G(f, "ids").Split(',', NoEmpty).Select(x => x.Trim()).ToList();
            return Ok(A(Arr("dialogues").Where(d => ids.Count == 0 || ids.Contains(S(d["id"])))
                .Select(d => (JsonNode)O(("id", S(d["id"])), ("title", S(d["title"])), ("dialogue_path", FileUrl(d))))));
        };
        Routes["lesson/lastGameResult"] = f =>
        {
            string key = Uid(f) + "|" + G(f, "gameid") + (G(f, "sceneid") != "" ? "|" + G(f, "sceneid") : "");
            return Last.TryGetValue(key, out var r) ? Ok(r) : Err("100001", "还没有玩过这个游戏");
        };

        // ---- log (fire and forget) ----
        Routes["log/recordLog"] = f => Ok();
    }

    // A 32x32 white PNG, stored uncompressed (over 1 KB: the app takes a smaller image for a failed download), and a short silent MP3 (MPEG-1 layer III frames, 128 kbit/s, 44.1 kHz, mono).
    static byte[] Png()
    {
        var ms = new MemoryStream();
        ms.Write([137, 80, 78, 71, 13, 10, 26, 10]);
        void Chunk(string type, byte[] data)
        {
            var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            ms.Write(BE(data.Length)); ms.Write(td); ms.Write(BE((int)Crc(td)));
        }
        Chunk("IHDR", [0, 0, 0, 32, 0, 0, 0, 32, 8, 6, 0, 0, 0]);
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.NoCompression, true))
            for (int y = 0; y < 32; y++) { zs.WriteByte(0); zs.Write(Enumerable.Repeat((byte)255, 128).ToArray()); }
        Chunk("IDAT", z.ToArray());
        Chunk("IEND", []);
        return ms.ToArray();
    }
    static byte[] BE(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
    static uint Crc(byte[] b)
    {
        uint c = 0xFFFFFFFF;
        foreach (var x in b) { c ^= x; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
        return ~c;
    }
    static byte[] Mp3()
    {
        var frame = new byte[417];
        frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0xC0;
        return Enumerable.Repeat(frame, 20).SelectMany(x => x).ToArray();
    }
}
