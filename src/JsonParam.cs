/*
 * Builds a LitJson object for a request body. Each Add sets one named field, replacing any earlier
 * value under that name, and ToJson serializes the result. The JsonData property returns the held
 * instance itself, so later changes to it appear in ToJson, and the int indexer reads fields by
 * position.
 */
using UnityEngine;
using LitJson;

public class JsonParam
{
    private JsonData m_Args = null;
    public JsonParam()
    {
        m_Args = new JsonData();
    }

    public void Add(string first, int second)
    {
        m_Args[first] = second;
    }

    public void Add(string first, long second)
    {
        m_Args[first] = second;
    }

    public void Add(string first, float second)
    {
        m_Args[first] = second;
    }

    public void Add(string first, string second)
    {
        m_Args[first] = second;
    }

    public void AddJson(string first, JsonData second)
    {
        m_Args[first] = second;
    }

    public void Clear()
    {
        m_Args.Clear();
    }

    public string ToJson()
    {
        return m_Args.ToJson();
    }

    public JsonData JsonData
    {
        get { return m_Args; }
    }

    public int Count
    {
        get { return m_Args.Count; }
    }

    public JsonData this[int nIndex]
    {
        get { return m_Args[nIndex]; }
    }
}
