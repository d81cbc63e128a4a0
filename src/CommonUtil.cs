/*
 * Static helpers for validating user input (phone number, password, name, date string), checking
 * network reachability, picking random indices, comparing string arrays, measuring display length
 * and opening the web-view scene. Each helper is independent and holds no state, except the two
 * web-view helpers, which write static fields on UIWebView for that scene to read on start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;



public class CommonUtil {
  
	/// <summary>
	/// True when the whole string is 11 digits starting with 1 and any of the three patterns
	/// accepts its second and third digits.
	/// </summary>
	public static bool IsTelephone(string telNum)
	{
		string telFirst="^1[3578][01379]\\d{8}$";
		Regex telFirstReg = new Regex(telFirst);
		string telSecond="^1[34578][01256]\\d{8}$";
		Regex telSecondReg = new Regex(telSecond);
		string telThird="^(134[012345678]\\d{7}|1[34578][012356789]\\d{8})$";
		Regex telThirdReg = new Regex(telThird);

		if (telFirstReg.IsMatch(telNum) || telSecondReg.IsMatch(telNum) || telThirdReg.IsMatch(telNum))
		{
			return true;
		}            
		return false;
		
	}
	
	//判断密码是不是字母和数字的组合，不能为空不能有邓号
	public static bool IsPwdRight(string pwd)
	{
		// Accepts 6 to 12 ASCII letters or digits, both limits inclusive, and nothing else.
		string express = "^[a-zA-Z0-9]{6,12}$";
		Regex reg = new Regex(express);
		if(!reg.IsMatch(pwd))
		{
			return false;
		}
		return true;
	}
	
	public static bool internetEnabled()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;	
		}
		return true;
	}
	
	// 返回长度为targetLength，值在0至oriLength之间 随机生成的数字列表。
	public static List<int> getRandomList(int oriLength, int targetLength ) {
		List<int> temp = new List<int>();
		List<int> oriTemp = new List<int>();
		for (int i = 0; i < oriLength; i++) {
			oriTemp.Add(i);
		}
		for (int i = 0; i < targetLength; i++) {
			int index = Random.Range(0, oriTemp.Count);
			
			temp.Add(oriTemp[index]);
			oriTemp.RemoveAt(index);
		}
		return temp;    
	}
	
	// 判断两个字符串数组是否相等。
	public static bool isTheSame(string[] array1, string[] array2) {
		string strTemp1 = string.Empty;
		string strTemp2  = string.Empty;
		foreach(string itemStr in array1) {
			
			// Each array is flattened to "a,b," so that equal strings in the same order give equal
			// results.
			strTemp1 = strTemp1 + itemStr.ToString() + ',';
		}
		
		foreach(string itemStr in array2) {
			
			strTemp2 = strTemp2 + itemStr.ToString() + ',';
		}
		
		return strTemp1 == strTemp2;
	}
	

	public static int GetLength(string str)
	{
		if (str.Length == 0) return 0;
		ASCIIEncoding ascii = new ASCIIEncoding();
		int tempLen = 0;
		// ASCIIEncoding turns each character it cannot encode into '?' (byte 63), which is counted
		// as width 2 below; for example "宝宝ab" gives 2 + 2 + 1 + 1 = 6.
		byte[] s = ascii.GetBytes(str);
		for (int i = 0; i < s.Length; i++)
		{
			if ((int)s[i] == 63)
				tempLen += 2;
			else
				tempLen += 1;
		}
		return tempLen;
	}
	
	
	public static bool isStarderdAge(string str)
	{
		// Matches an eight-digit year-month-day sequence with a non-zero year, month-specific day
		// limits and February capped at 28; the pattern has no anchors, so a match anywhere in the
		// string is enough.
		string express = "([0-9]{3}[1-9]|[0-9]{2}[1-9][0-9]{1}|[0-9]{1}[1-9][0-9]{2}|[1-9][0-9]{3})(((0[13578]|1[02])(0[1-9]|[12][0-9]|3[01]))|((0[469]|11)(0[1-9]|[12][0-9]|30))|(02(0[1-9]|[1][0-9]|2[0-8])))";
		Regex reg = new Regex(express);
		if(!reg.IsMatch(str))
		{
			return false;
		}
		return true;
	}

	public static bool isRightName(string str)
	{
		// One or more letters, digits, underscores or CJK characters in U+4E00 to U+9FA5.
		string express = "^[a-zA-Z0-9_\\u4e00-\\u9fa5]+$";
		Regex reg = new Regex(express);
		if(!reg.IsMatch(str))
		{
			return false;
		}
		return true;

	}
	
	public static void gotoWebView(string url) {
        // The static fields must be set before the scene loads, because UIWebView.Start reads them
        // to decide what to show.
        UIWebView.webViewUrl = url;
        UIWebView.WebMode = 1;
        Application.LoadLevelAsync("parentWebView");
	}
	
	public static void gotoWebViewForHtmlStr(string htmlContent) {
        UIWebView.htmlContent = htmlContent;
        UIWebView.WebMode = 2;
        Application.LoadLevelAsync("parentWebView");
	}
    

}
