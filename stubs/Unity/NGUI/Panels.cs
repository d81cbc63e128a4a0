// Stand-in for NGUI's panels and scroll views (UIPanel, UIScrollView), which can't be had here: only the
// members that src/ calls. A panel keeps its clip region; a scroll view moves its panel and the clip
// the other way, so the content stays where it is in the panel's space while the visible window moves.
using UnityEngine;

/// <summary>A panel: the region (centre x, y, width, height) its content is clipped to, and the offset of that region.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector4 mClipRange;
    [SerializeField] Vector2 mClipOffset;

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>Sets the clip region from its bottom-left corner and its size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        float w = System.MathF.Floor(width + 0.5f), h = System.MathF.Floor(height + 0.5f);
        mClipRange = new Vector4(x + w * 0.5f, y + h * 0.5f, w, h);
    }
}

/// <summary>A scrolled panel. Its content is every active widget below it.</summary>
public class UIScrollView : MonoBehaviour
{
    /// <summary>Moves the panel by the amount given and its clip region back by the same amount.</summary>
    public void MoveRelative(Vector3 relative)
    {
        UIPanel panel = GetComponent<UIPanel>();
        transform.localPosition = transform.localPosition + relative;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
    }

    /// <summary>
    /// Scrolls back to the start: the top of the content to the top of the clip region, and, when the
    /// content is wider than the region, its left edge to the region's left edge.
    /// </summary>
    public void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        bool any = false;
        float minX = 0, minY = 0, maxX = 0, maxY = 0;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
        {
            Vector3 scale;
            Vector3 p = InPanelSpace(w.transform, out scale);
            float hw = w.width * 0.5f * Mathf.Abs(scale.x), hh = w.height * 0.5f * Mathf.Abs(scale.y);
            if (!any) { minX = p.x - hw; maxX = p.x + hw; minY = p.y - hh; maxY = p.y + hh; any = true; continue; }
            minX = Mathf.Min(minX, p.x - hw); maxX = Mathf.Max(maxX, p.x + hw);
            minY = Mathf.Min(minY, p.y - hh); maxY = Mathf.Max(maxY, p.y + hh);
        }
        if (!any) return;
        Vector4 clip = panel.baseClipRegion;
        float clipW = clip.z > 0 ? clip.z : Screen.width, clipH = clip.w > 0 ? clip.w : Screen.height;
        Vector2 off = panel.clipOffset;
        float clipTop = clip.y + off.y + clipH * 0.5f, clipLeft = clip.x + off.x - clipW * 0.5f;
        float dx = (maxX - minX) > clipW ? clipLeft - minX : 0f;
        float dy = clipTop - maxY;
        if (dx != 0f || dy != 0f) MoveRelative(new Vector3(dx, dy, 0f));
    }

    /// <summary>The position of a transform below this one in this one's space (scale kept, rotation ignored).</summary>
    Vector3 InPanelSpace(Transform t, out Vector3 scale)
    {
        Vector3 p = t == transform ? Vector3.zero : t.localPosition;
        scale = t == transform ? Vector3.one : t.localScale;
        for (Transform cur = t.parent; t != transform && cur != null && cur != transform; cur = cur.parent)
        {
            Vector3 s = cur.localScale;
            p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + cur.localPosition;
            scale = new Vector3(scale.x * s.x, scale.y * s.y, scale.z * s.z);
        }
        return p;
    }
}
