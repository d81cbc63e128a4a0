/*
 * String-only record for one course: id, titles, type, status flags and page and picture URLs.
 */
using UnityEngine;

public class CourseParent
{
		public string id;
		public string titlePic;
		public string title;
		public string type;
		public string status;
		public string url;
		public string showStatus;
		public string urlPic;
}
