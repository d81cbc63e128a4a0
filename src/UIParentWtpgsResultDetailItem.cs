/*
 * Fills one review row with the entry's number, scene, question, correct answer, chosen answer, a
 * right-or-wrong icon and the explanation. Nothing is shown until setData is called; Start does no
 * drawing, so rows stay at prefab defaults until the owner passes data.
 */
using System;
using UnityEngine;

public class UIParentWtpgsResultDetailItem : MonoBehaviour
{

    public UILabel lblIndex;

    public UILabel lblScene;

    public UILabel lblTitle;

    public UILabel lblRightContent;

    public UILabel lblYourContent;

    public UISprite sptRight;

    public UILabel lblExplain;

    private ParentGameWtpgsItem data;

    private int index;

    /**
     * Func :刷新UI
     */
    private void refreshUI()
    {
        // The index is shown exactly as passed in; the list page passes i + 1, so the first row
        // reads 1.
        lblIndex.text = string.Empty + index;
        lblScene.text = UIUtil.LabelTextBold(data.sceneName);
        lblTitle.text = UIUtil.LabelTextBold(data.questionConetnt);
        lblRightContent.text = UIUtil.LabelTextBold(data.rightAnswerStr);
        lblYourContent.text = UIUtil.LabelTextBold(data.choiseAnswerStr);
        // Exactly one of two sprite names is picked by isChoiseRight; both must exist in the
        // sprite's atlas.
        if (data.isChoiseRight)
        {
            sptRight.spriteName = "正确";
        }
        else
        {
            sptRight.spriteName = "错误";
        }
        lblExplain.text = UIUtil.LabelTextBold(data.explain);
    }

    /**
     * Func :接收数据
     */
    public void setData(ParentGameWtpgsItem _data, int _index)
    {
        data = _data;
        index = _index;
        // setData is the only caller of refreshUI, so data is never null when the labels are read.
        refreshUI();
    }

    // Use this for initialization 
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
