/*
 * Shows a date string on a label without its first part.
 */
using UnityEngine;

public class UIParentDateItem : MonoBehaviour {

    public UILabel lb_Date;

    public void SetContent(string date)
    {
        // Cuts through the first '-', so "a-b-c" shows "b-c"; with no '-', IndexOf gives -1 and
        // the whole string stays.
        lb_Date.text = date.Substring(date.IndexOf('-')+1);
    }
}
