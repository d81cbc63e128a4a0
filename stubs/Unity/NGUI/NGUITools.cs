// Stand-in for NGUI's NGUITools and RealTime, which can't be had here: only the members that src/ calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A copy of the prefab made a child of the parent, at its origin with no rotation and scale one,
    /// on the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }
}

/// <summary>Time that ignores Time.timeScale: the engine's real time, which moves by a fixed step each frame.</summary>
public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
}
