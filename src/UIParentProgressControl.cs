using UnityEngine;

/// <summary>
/// UI parent progress control.
/// </summary>
public class UIParentProgressControl : MonoBehaviour
{
	/// <summary>
	/// The lb_ content.
	/// </summary>
	public UILabel lb_Content;

	/// <summary>
	/// The scroll bar.
	/// </summary>
	public UIScrollBar scrollBar;

	private UIScrollBar m_ScrollBar;
	// Use this for initialization
	private void Start ()
	{
		m_ScrollBar = GetComponent<UIScrollBar> ();
		m_ScrollBar.value = 0f;
	}

	public void ValueChange ()
	{
		// Copies this bar's value to the other bar so the two move together.
		scrollBar.value = m_ScrollBar.value;
	}
}
