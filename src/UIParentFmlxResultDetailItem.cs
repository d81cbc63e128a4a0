using UnityEngine;

/// <summary>
/// Shows one reviewed question in one of two layouts chosen by the recorded answer. setData stores
/// the item and the choice and then redraws at once. Choice 1 uses the yes layout with a 530-unit
/// collider height. Every other value uses the no layout with an 838-unit height and shows both the
/// negative and the positive explanation. The parent list spaces rows to match these heights.
/// </summary>
public class UIParentFmlxResultDetailItem : MonoBehaviour
{
    public GameObject objYes;
    public GameObject objNo;
    public UILabel lblQuestion_no;
    public UILabel lblChoise_no;
    public UILabel lblAnalysis_no;
    public UILabel lblNoExplain_no;
    public UILabel lblYesExplain_no;
    public UILabel lblIndex_no;
    public UILabel lblQuestion_yes;
    public UILabel lblChoise_yes;
    public UILabel lblAnalysis_yes;
    public UILabel lblYesExplain_yes;
    public UILabel lblIndex_yes;
    public UISprite sptAccept_no;
    public UISprite sptAccept_yes;


    private ParentGameFmlxItem data;
    private int selectedIndex;

    private void refreshUI()
    {
        if (selectedIndex == 1)
        {
            objYes.SetActive(true);
            objNo.SetActive(false);
            lblQuestion_yes.text = UIUtil.LabelTextBold(data.content);
            lblChoise_yes.text = "可以接受";
            lblAnalysis_yes.text = "此时你的心情是正向的";
            lblYesExplain_yes.text = UIUtil.LabelTextBold(data.tipsYes);
            lblIndex_yes.text = "" + (data.index + 1);
            // The collider height is set to match the layout so the row's hit area fits its
            // content.
            Vector3 vector3 = this.gameObject.GetComponent<BoxCollider>().size;
            vector3.y = 530;
            this.gameObject.GetComponent<BoxCollider>().size = vector3;
            sptAccept_yes.spriteName = "接受";
        }
        else
        {
            objYes.SetActive(false);
            objNo.SetActive(true);
            lblQuestion_no.text = UIUtil.LabelTextBold(data.content);
            lblChoise_no.text = "不可以接受";
            lblAnalysis_no.text = "此时你的心情是负向的";
            lblNoExplain_no.text = UIUtil.LabelTextBold(data.tipsNo);
            lblYesExplain_no.text = UIUtil.LabelTextBold(data.tipsYes);
            lblIndex_no.text = "" + (data.index + 1);
            Vector3 vector3 = this.gameObject.GetComponent<BoxCollider>().size;
            vector3.y = 838;
            this.gameObject.GetComponent<BoxCollider>().size = vector3;
            sptAccept_no.spriteName = "不接受";
        }
    }

    /// <summary>
    /// Must be called before the row is shown, because Start does not draw anything.
    /// </summary>
    public void setData(ParentGameFmlxItem _data, int _selectedIndex)
    {
        this.data = _data;
        this.selectedIndex = _selectedIndex;
        this.refreshUI();
    }
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
