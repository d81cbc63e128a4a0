// Stand-in for NGUI's widgets (UIWidget, UISprite, UITexture, UILabel), which can't be had here:
// only the members that src/ calls. Nothing is drawn; a widget keeps its size, depth, sprite name,
// texture and text, and a label lays its text out into lines so that its size follows the text.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>A rectangle of the UI with a size in pixels and a draw depth.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public virtual int width
    {
        get { return mWidth; }
        set { mWidth = Math.Max(2, value); OnResized(); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = Math.Max(2, value); OnResized(); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Width and height in the widget's own space.</summary>
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>Called after width or height was set, so that a subclass can adjust.</summary>
    protected virtual void OnResized() { }
}

/// <summary>What sprites and textures share: a fill amount and snapping to whole pixels.</summary>
public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Puts the widget on whole pixels; a subclass that knows its image's size also takes that size.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
    }
}

/// <summary>A sprite out of an atlas, known here only by its name.</summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

/// <summary>A widget that shows a whole texture.</summary>
public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    /// <summary>Takes the texture's own size, when it has one.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture2D tex = mTexture as Texture2D;
        if (tex != null && tex.width > 0 && tex.height > 0)
        {
            mWidth = Math.Max(2, tex.width);
            mHeight = Math.Max(2, tex.height);
        }
    }
}

/// <summary>
/// A text widget. The text is laid out into lines of the widget's width (a CJK or full-width
/// character is fontSize wide, any other character half that, plus spacingX between characters;
/// a line is fontSize high, plus spacingY between lines). With ResizeHeight the height follows the
/// lines, with ResizeFreely the width and the height follow the unwrapped text; ClampContent and
/// ShrinkContent keep the size given.
/// </summary>
public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] int mSpacingX;
    [SerializeField] int mSpacingY;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

    static readonly Regex Markup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?url(?:=[^\]]*)?)\]");

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; Layout(); }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Math.Max(1, value); Layout(); }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; Layout(); }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set { mSpacingY = value; Layout(); }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; Layout(); }
    }

    protected override void OnResized() { Layout(); }

    /// <summary>Sets the size from the text when the overflow method says the size follows the text.</summary>
    void Layout()
    {
        if (mOverflow != Overflow.ResizeHeight && mOverflow != Overflow.ResizeFreely) return;
        string shown = Markup.Replace(mText, "");
        string[] paragraphs = shown.Replace("\r\n", "\n").Split('\n');
        int lines = 0;
        float widest = 0f;
        foreach (string para in paragraphs)
        {
            if (mOverflow == Overflow.ResizeFreely)
            {
                lines++;
                widest = Math.Max(widest, LineWidth(para));
                continue;
            }
            // Greedy wrapping at the widget's width, one character at a time.
            float x = 0f;
            int inLine = 0;
            lines++;
            foreach (char c in para)
            {
                float w = CharWidth(c) + (inLine > 0 ? mSpacingX : 0);
                if (inLine > 0 && x + w > mWidth)
                {
                    lines++;
                    x = CharWidth(c);
                    inLine = 1;
                }
                else
                {
                    x += w;
                    inLine++;
                }
            }
        }
        lines = Math.Max(1, lines);
        if (mOverflow == Overflow.ResizeFreely) mWidth = Math.Max(2, Mathf.CeilToInt(widest));
        mHeight = Math.Max(2, lines * mFontSize + (lines - 1) * mSpacingY);
    }

    float LineWidth(string line)
    {
        float w = 0f;
        for (int i = 0; i < line.Length; i++) w += CharWidth(line[i]) + (i > 0 ? mSpacingX : 0);
        return w;
    }

    float CharWidth(char c)
    {
        bool wide = (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
            || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60)
            || (c >= 0xFFE0 && c <= 0xFFE6);
        return wide ? mFontSize : mFontSize * 0.5f;
    }
}
