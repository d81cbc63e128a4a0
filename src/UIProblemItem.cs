/*
 * One entry in the problem-category list, holding its index, ID and name; setProblem uses the name
 * as the sprite for both the image and the button's normal state.
 */
using UnityEngine;

public class UIProblemItem : MonoBehaviour
{
    public int ProblemIndex = 0;
    public int ProblemID = 0;
    public string ProblemName;
    public string ProblemSpriteName;

    public UISprite uiSprite;
    public UIButton uiButton;
    // Use this for initialization
    void Start()
    {
        uiSprite = gameObject.GetComponent<UISprite>();
        uiButton = gameObject.GetComponent<UIButton>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs uiSprite and uiButton to be set when called; both are public fields as well as filled
    /// in Start.
    /// </summary>
    public void setProblem(int index, int id, string problemName)
    {
        this.ProblemIndex = index;
        this.ProblemID = id;
        this.ProblemName = problemName;
        this.ProblemSpriteName = problemName;

        this.uiSprite.spriteName = this.ProblemSpriteName;
        this.uiButton.normalSprite = this.ProblemSpriteName;
    }
}
