/*
 * Holds one test question and its answers as parsed from JSON, plus the result item type that
 * ParentTestItem.initResultFromJson fills with a title, content and page type.
 */
using System.Collections.Generic;
using LitJson;

public class ParentTestQuestion
{
	public string id;
	public string question;
	public string questionNumber;
	public List<ParentTestAnswer> answerlist;

	public ParentTestQuestion ()
	{
	}

	public void initDetailInfoFromJson (JsonData jsonData)
	{
		id = jsonData ["id"].ToString ();
		question = (jsonData ["question"] == null) ? string.Empty : jsonData ["question"].ToString ();
		// questionNumber comes from "sort" and is the key ParentTestItem uses for questionList and
		// needDo lookups; it is empty when sort is null.
		questionNumber = (jsonData ["sort"] == null) ? string.Empty : jsonData ["sort"].ToString ();
		answerlist = new List<ParentTestAnswer> ();
		JsonData answers = jsonData ["answerList"];
		for (int i = 0; i < answers.Count; i++) {
			ParentTestAnswer answer = new ParentTestAnswer ();
			answer.id = answers [i] ["answerId"].ToString ();
			answer.content = answers [i] ["answer"].ToString ();
			answerlist.Add (answer);
		}
	}
}

public class ParentTestResultItem
{
	public string title;
	public string content;
	public string pageType;

	public ParentTestResultItem ()
	{
	}
}
