/*
 * Lazily created singleton with the signed-in user's profile and login data. The setters for login
 * status, token, name and password write their values to PlayerPrefs, and the Local properties,
 * Name and Pwd read them back from there; everything else lives only in memory. initData fills the
 * profile fields from a user JSON object, and the string properties turn stored numbers into
 * display labels through the static tables.
 */
using UnityEngine;
using LitJson;

public class ParentUser{

	public enum LoginType
	{
		NotLogin = 0,
		AutoLogin = 1,
		Login = 2,
	}

	private static ParentUser instance;
	public bool isLogin;
	private LoginType _loginStatus;
	public int profileID;
	public int sex;
	public int guide;
	public int age1;
	public int age2;
	private string pwd;
	public float score;
	public int insistValue;
	public int level;
	public int parentSex;
	private LoginType localLoginStatus;
	public string userID = string.Empty;
	private string token = string.Empty;
	private string name = string.Empty;
	public string nickName = string.Empty;
	/// <summary>
	/// Starts at 50, but initData sets it to 0 when the JSON has no satisfaction value.
	/// </summary>
	public int satisfactionValue = 50;
	public string babyNickName = string.Empty;
	public string childbirthday = string.Empty;
	public bool firstEnterPlan = true;

	public static string[] AGE1STR = new string[]{ "学龄前", "小学", "初中" };
	public static string[] AGESUBSTR1 = new string[]{ "婴幼儿", "小班", "中班", "大班" };
	public static string[] AGESUBSTR2 = new string[]{ "一年级", "二年级", "三年级", "四年级", "五年级", "六年级" };
	public static string[] AGESUBSTR3 = new string[]{ "初一", "初二", "初三" };

	public ParentUser(){
	}

	public static ParentUser getInstance(){
		if (instance == null) {
			instance = new ParentUser ();
		}
		return instance;
	}

	/// <summary>
	/// Each assignment also saves the value as an int under USER_TOKEN_LOGIN_STATUS, which
	/// LocalLoginStatus reads back.
	/// </summary>
	public LoginType loginStatus
	{
		get{ return _loginStatus; }
		set
		{
			_loginStatus = value;
			PlayerPrefs.SetInt ("USER_TOKEN_LOGIN_STATUS", (int)_loginStatus);
		}
	}

	/// <summary>
	/// Falls back to NotLogin when nothing has been saved.
	/// </summary>
	public LoginType LocalLoginStatus
	{
		get
		{
			if (PlayerPrefs.HasKey ("USER_TOKEN_LOGIN_STATUS")) {
				localLoginStatus = (LoginType)PlayerPrefs.GetInt ("USER_TOKEN_LOGIN_STATUS");
			} else {
				localLoginStatus = LoginType.NotLogin;
			}
			return localLoginStatus;
		}
	}

	public string Token
	{
		get{ return token; }
		set
		{
			token = value;
			PlayerPrefs.SetString ("USER_TOKEN", token);
		}
	}

	/// <summary>
	/// Returns null, not an empty string, when no token has been saved.
	/// </summary>
	public string LocalToken
	{
		get
		{
			if (PlayerPrefs.HasKey ("USER_TOKEN")) {
				return PlayerPrefs.GetString ("USER_TOKEN");
			}
			return null;
		}
	}

	/// <summary>
	/// Removes only the saved copy; the in-memory token field keeps its value.
	/// </summary>
	public void deleteLocalToken()
	{
		if (PlayerPrefs.HasKey ("USER_TOKEN")) {
			PlayerPrefs.DeleteKey ("USER_TOKEN");
		}
	}

	public int Sex
	{
		get{ return sex; }
		set{ sex = value; }
	}

	public string SexStr
	{
		// Any value other than 0, including the default 3 from initData, gives the second label.
		get{ return sex == 0 ? "女" : "男"; }
	}

	public string Age1Str
	{
		get{ return AGE1STR [age1]; }
	}

	/// <summary>
	/// age1 picks the sub-table and age2 the entry within it, so age1 = 1 and age2 = 2 give the
	/// third entry of AGESUBSTR2. A value outside a table's range throws IndexOutOfRangeException.
	/// </summary>
	public string Age2Str
	{
		get
		{
			string[][] ageSubStrs = new string[][]{ AGESUBSTR1, AGESUBSTR2, AGESUBSTR3 };
			return ageSubStrs [age1] [age2];
		}
	}

	public string ProfileStr
	{
		get{ return ParentHallData.ParentProfileName [profileID]; }
	}

	/// <summary>
	/// The getter reloads the value from PlayerPrefs on each read, so the tel value that initData
	/// puts in the field is replaced on the next read unless it was saved through the setter.
	/// </summary>
	public string Name
	{
		get
		{
			name = PlayerPrefs.GetString ("USER_NAME");
			return name;
		}
		set
		{
			name = value;
			PlayerPrefs.SetString ("USER_NAME", value);
		}
	}

	public string Pwd
	{
		get
		{
			pwd = PlayerPrefs.GetString ("USER_PWD");
			return pwd;
		}
		set
		{
			pwd = value;
			PlayerPrefs.SetString ("USER_PWD", pwd);
		}
	}

	public string ChildBirthday
	{
		get{ return childbirthday; }
		set{ childbirthday = value; }
	}

	public string NickName
	{
		get{ return nickName; }
		set{ nickName = value; }
	}

	public string BabyNickName
	{
		get{ return babyNickName; }
		set{ babyNickName = value; }
	}

	public int ParentSex
	{
		get{ return parentSex; }
		set{ parentSex = value; }
	}

	public string ParentSexStr
	{
		get{ return parentSex == 0 ? "妈妈" : "爸爸"; }
	}

	/// <summary>
	/// Missing fields get defaults: 3 for sex and parentSex, 0 for the other numbers and empty
	/// strings for text. Numeric fields that are present go through int.Parse or float.Parse, which
	/// throw on non-numeric text. guide is always set to 1.
	/// </summary>
	public void initData(JsonData jsondata)
	{
		nickName = jsondata ["userName"] == null ? string.Empty : jsondata ["userName"].ToString ();
		profileID = jsondata ["userPic"] == null ? 0 : int.Parse (jsondata ["userPic"].ToString ());
		age1 = jsondata ["ageType1"] == null ? 0 : int.Parse (jsondata ["ageType1"].ToString ());
		age2 = jsondata ["ageType2"] == null ? 0 : int.Parse (jsondata ["ageType2"].ToString ());
		sex = jsondata ["sex"] == null ? 3 : int.Parse (jsondata ["sex"].ToString ());
		name = jsondata ["tel"] == null ? string.Empty : jsondata ["tel"].ToString ();
		guide = 1;
		satisfactionValue = jsondata ["satisfaction"] == null ? 0 : int.Parse (jsondata ["satisfaction"].ToString ());
		score = jsondata ["userScore"] == null ? 0f : float.Parse (jsondata ["userScore"].ToString ());
		insistValue = jsondata ["persist"] == null ? 0 : int.Parse (jsondata ["persist"].ToString ());
		level = jsondata ["level"] == null ? 0 : int.Parse (jsondata ["level"].ToString ());
		childbirthday = jsondata ["childBirth"] == null ? string.Empty : jsondata ["childBirth"].ToString ();
		babyNickName = jsondata ["childNickname"] == null ? string.Empty : jsondata ["childNickname"].ToString ();
		parentSex = jsondata ["parentSex"] == null ? 3 : int.Parse (jsondata ["parentSex"].ToString ());
	}
}
