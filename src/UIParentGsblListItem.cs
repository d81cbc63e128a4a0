/*
 * Fills one list row with an item's name, its number and sprites chosen by mode and state, and
 * opens that item's screen when tapped. setContent must run before gotoPlay, because gotoPlay
 * reads the stored item.
 */
using UnityEngine;

public class UIParentGsblListItem : MonoBehaviour {

    public UILabel lblName;
    public UILabel lblIndex;
    public UISprite sptStart;

    private UIButton uiButton;
    private ParentGameGsblItem data;
    private int index;

	// Use this for initialization
	void Start () {
        uiButton = gameObject.GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// _index is the 1-based row number shown; gotoPlay uses data.index instead.
    /// </summary>
    public void setContent(int _index, ParentGameGsblItem _data) {
        index = _index;
        data = _data;

        //显示文字
        lblName.text = data.name;
        lblIndex.text = "" + index;

        // Hard items get one of three sprite sets (disabled, status 1, or any other status); easy
        // items ignore bEnable and choose between two sets by status.
        if (data is ParentGameGsblItemHard) {
            //使用不同的图片
            if (data.bEnable) {
                if (data.status == 1) {
                    //深蓝
                    GetComponent<UISprite>().spriteName = "场景列表-进阶模式-深蓝色";
                    // The button's normal sprite is set to match, so the button does not bring
                    // back its old sprite when its state changes.
                    GetComponent<UIButton>().normalSprite = "场景列表-进阶模式-深蓝色";
                    sptStart.spriteName = "场景列表-开始按钮-深蓝色";
                } else {
                    //紫
                    GetComponent<UISprite>().spriteName = "场景列表-进阶模式-紫色";
                    GetComponent<UIButton>().normalSprite = "场景列表-进阶模式-紫色";
                    sptStart.spriteName = "场景列表-开始按钮-紫色";
                }
            } else {
                //灰
                GetComponent<UISprite>().spriteName = "场景列表-进阶模式-灰色";
                GetComponent<UIButton>().normalSprite = "场景列表-进阶模式-灰色";
                sptStart.spriteName = "场景列表-开始按钮-灰色";
            }
        } else {
            //使用不同的图片
            if (data.status == 1) {
                //蓝
                GetComponent<UISprite>().spriteName = "场景列表-新手模式-蓝色";
                GetComponent<UIButton>().normalSprite = "场景列表-新手模式-蓝色";
                sptStart.spriteName = "场景列表-开始按钮-蓝色";
            } else {
                //青
                GetComponent<UISprite>().spriteName = "场景列表-新手模式-青色";
                GetComponent<UIButton>().normalSprite = "场景列表-新手模式-青色";
                sptStart.spriteName = "场景列表-开始按钮-青色";
            }
        }

    }

    public void gotoPlay() {
        // Tapping a disabled item does nothing.
        if (data.bEnable) {
            //统计 游戏打开客户端样式：友盟
            UmengAnalysis.instance.GameBegin("7");
            // The item and its index are stored on the manager before the scene loads, because the
            // easy and hard screens read them in Start.
            ParentGameGsblManager.getInstance().currentIndex = data.index;
            ParentGameGsblManager.getInstance().currentItem = data;
            // The item's runtime type, not the stored mode, chooses the scene.
            if (data is ParentGameGsblItemEasy) {
                //新手模式界面
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblEasy);
            } else {
                //进阶模式界面
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblHard);
            }
        }
    }

}
