/*
 * Builds a course detail page in three stacked sections. The sections are scene text, demo
 * lessons, and strategies with method links. Layout starts when the course reply arrives through
 * event "1012", and the header picture is loaded through a disk cache. A shared Y cursor, widgetY,
 * carries the layout downward: SetScene sets where the demo section goes, SetSimulateClass places
 * that section and sets where the strategy section goes, and SetStrategy places the strategy
 * section, so the three must run in that order. The more and pack up handlers change only the
 * scene text's height, then run the two later steps again, and those steps rebuild their cloned
 * items each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIParentHighQualityCourse : MonoBehaviour 
{

    private static string coureID = "63"; 
    public GameObject scene;
    /// <summary>
    /// Running Y cursor for section placement. Each layout step reads it as the Y of its own
    /// section and leaves it at the Y of the next one. It is static, so every instance shares it.
    /// </summary>
    private static float widgetY;
    public GameObject simulateClass;
    private static float sceneWidgetY,simulateWidgetY;
    /// <summary>
    /// The first and last values are the vertical gaps between neighbouring sections as placed in
    /// the editor.
    /// </summary>
    private static float height_SceneToSimulate,height_SimulateClassItem = 146.8f,height_SimulateToStrategy;
    public GameObject strategy;
    /// <summary>
    /// Y cursor for the method items inside the strategy section. It steps down 320.7 per item.
    /// </summary>
    public static float strategyWidgetY;
    private ParentGoodsCourse goodCourse;
    public UILabel lb_Title;
    public UITexture texture_Head;
    public static int simulateIndex;
    public GameObject simulateClassItemList,simulateClassItem;
    /// <summary>
    /// Y cursor for the demo lesson items. It steps down 162.4 per item.
    /// </summary>
    public static float itemY;
    public GameObject goMethodItemList,goMethodItem;
    // Set once the sections are first laid out; more and pack up lay them out again without
    // growing their backgrounds or moving their contents a second time.
    private bool laidOut;


    void Start ()
    {       
        UIParentHeader.getInstance().setHeader(2, null, true, null, null);
        // The reply handler is registered before the request goes out and is removed again in
        // OnDestroy.
        ParentEventManager.Instance.AddEvent("1012", GetCourseByIdReturn);
        NetTest.GetCourseById(ParentCourseManage.GetInstance().currentGoodsCourseId);
        // The gaps are read from the editor positions. SetSimulateClass and SetStrategy later move
        // these sections, so a measurement taken after a layout would give other values.
        height_SceneToSimulate = scene.transform.localPosition.y - simulateClass.transform.localPosition.y;
        height_SimulateToStrategy = simulateClass.transform.localPosition.y  - strategy.transform.localPosition.y;
    }
    private void GetCourseByIdReturn(string strEvent, string args)
    {        
        // Looks the course up by the same current goods course id that was requested; the event
        // args are not read.
        goodCourse = ParentCourseManage.GetInstance().BeforeSixGoodsCourse.getValue(ParentCourseManage.GetInstance().currentGoodsCourseId);
        SetHead();
        RefreshUI();
    }

    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("1012", GetCourseByIdReturn);
    }

    void SetHead()
    {
        string headUrl = goodCourse.urlPic;
        lb_Title.text = goodCourse.title;
        SetImageFromURL(goodCourse.urlPic, texture_Head,"/ImageCache/");
    }
    
    private void RefreshUI()
    {
        SetScene();
        SetSimulateClass();
        SetStrategy();
        laidOut = true;
    }

    private void SetScene()
    {
        widgetY = scene.transform.localPosition.y;
        UITexture simulate_texture = scene.transform.FindChild("Texture_Bg1_White").GetComponent<UITexture>();
        UITexture content_texture = scene.transform.FindChild("Texture_Bg2_White").GetComponent<UITexture>();
        UILabel SceneContent_Lb = content_texture.transform.FindChild("lb_SceneContent").GetComponent<UILabel>();
        UIButton btn_More = content_texture.transform.FindChild("btn_More").GetComponent<UIButton>();
        UIButton btn_PackUp = content_texture.transform.FindChild("btn_PackUp").GetComponent<UIButton>();

        sceneWidgetY = simulate_texture.transform.localPosition.y;
       
        // The processed text is written back into goodCourse.sceneRec before it is shown.
        goodCourse.sceneRec = UIUtil.LineFeedDeal(goodCourse.sceneRec);
        SceneContent_Lb.text = goodCourse.sceneRec;
        // Height of three lines. With fontSize 28 and spacingY 6 this is 102. Text of that height
        // or less shows whole with no buttons; taller text is clamped to 102 and gets the more
        // button.
        float min_number = 3 * (SceneContent_Lb.fontSize + SceneContent_Lb.spacingY);
        if (SceneContent_Lb.localSize.y <= min_number)
        {
            btn_More.gameObject.SetActive(false);
            btn_PackUp.gameObject.SetActive(false);
        }
        else
        {
            SceneContent_Lb.overflowMethod = UILabel.Overflow.ClampContent;
            SceneContent_Lb.height = (int)min_number;
            btn_PackUp.gameObject.SetActive(false);
            btn_More.gameObject.SetActive(true);
        }
        // Puts the demo section at its editor gap below the scene section, which matches the
        // collapsed three-line text.
        widgetY = widgetY - height_SceneToSimulate;
    }

    /// <summary>
    /// Expands the scene text to its full height, grows its background, moves the arrow and buttons
    /// down by the extra height, then lays the later sections out again lower by that amount.
    /// </summary>
    public void btn_MoreDown()
    {
        widgetY = scene.transform.localPosition.y;
        UITexture content_texture = scene.transform.FindChild("Texture_Bg2_White").GetComponent<UITexture>();
        UILabel SceneContent_Lb = content_texture.transform.FindChild("lb_SceneContent").GetComponent<UILabel>();
        // ResizeHeight lets the label take the height of its whole text, and the next line reads
        // localSize.y as that full height.
        SceneContent_Lb.overflowMethod = UILabel.Overflow.ResizeHeight;
        // Extra height beyond three lines. For five lines at 34 each, 170 − 102 = 68.
        float dis = SceneContent_Lb.localSize.y - 3 * (SceneContent_Lb.fontSize + SceneContent_Lb.spacingY);
        content_texture.height += (int)dis;
        Vector3 content_texture_vec = content_texture.transform.localPosition;
        // The background moves by half its growth, so a background centred on its position keeps
        // its top edge and extends downward.
        content_texture.transform.localPosition = new Vector3(content_texture_vec.x,content_texture_vec.y-dis/2, content_texture_vec.z); 
        UIButton btn_More = content_texture.transform.FindChild("btn_More").GetComponent<UIButton>();
        UIButton btn_PackUp = content_texture.transform.FindChild("btn_PackUp").GetComponent<UIButton>();
        Vector3 vec = btn_More.transform.localPosition;
        btn_More.transform.localPosition = new Vector3(vec.x, vec.y - dis/2, vec.z);
        // Both buttons go to the more button's shifted spot, so they share one position and only
        // the active one shows.
        btn_PackUp.transform.localPosition = new Vector3(vec.x, vec.y - dis / 2, vec.z);
        btn_More.gameObject.SetActive(false);
        btn_PackUp.gameObject.SetActive(true);
        UISprite spriteSanJiao = content_texture.transform.FindChild("spr_SanJiao").GetComponent<UISprite>();
        Vector3 floatVec = spriteSanJiao.transform.localPosition;
        spriteSanJiao.transform.localPosition = new Vector3(floatVec.x,floatVec.y - dis/2,floatVec.z);
        // The later sections move down by dis. With dis at 68, the demo section lands 68 below its
        // collapsed place.
        widgetY=widgetY-dis - height_SceneToSimulate;
        SetSimulateClass();
        SetStrategy();

    }

    /// <summary>
    /// Undoes btn_MoreDown. It clamps the text back to three lines, shifts the background, buttons
    /// and arrow up by the same extra height, then lays the later sections out again.
    /// </summary>
    public void btn_PackUp()
    {
        widgetY = scene.transform.localPosition.y;
        UITexture content_texture = scene.transform.FindChild("Texture_Bg2_White").GetComponent<UITexture>();
        UILabel SceneContent_Lb = content_texture.transform.FindChild("lb_SceneContent").GetComponent<UILabel>();
        SceneContent_Lb.overflowMethod = UILabel.Overflow.ClampContent;
        // This must be read before the next line resets the height, while localSize.y still holds
        // the expanded height; reading it afterwards would give the clamped height.
        float dis = SceneContent_Lb.localSize.y - 3 * (SceneContent_Lb.fontSize + SceneContent_Lb.spacingY);
        SceneContent_Lb.height = 3 * (SceneContent_Lb.fontSize + SceneContent_Lb.spacingY);
        content_texture.height -= (int)dis;
        Vector3 content_texture_vec = content_texture.transform.localPosition;
        content_texture.transform.localPosition = new Vector3(content_texture_vec.x, content_texture_vec.y+dis/2, content_texture_vec.z); 
        UIButton btn_More = content_texture.transform.FindChild("btn_More").GetComponent<UIButton>();
        UIButton btn_PackUp = content_texture.transform.FindChild("btn_PackUp").GetComponent<UIButton>();
        Vector3 vec = btn_More.transform.localPosition;
        btn_More.transform.localPosition = new Vector3(vec.x, vec.y + dis/2, vec.z);
        btn_PackUp.transform.localPosition = new Vector3(vec.x, vec.y + dis / 2, vec.z);
        btn_More.gameObject.SetActive(true);
        btn_PackUp.gameObject.SetActive(false);
        UISprite spriteSanJiao = content_texture.transform.FindChild("spr_SanJiao").GetComponent<UISprite>();
        Vector3 floatVec = spriteSanJiao.transform.localPosition;
        spriteSanJiao.transform.localPosition = new Vector3(floatVec.x, floatVec.y + dis/2, floatVec.z);
        // Back to the collapsed place, the same value SetScene leaves.
        widgetY = widgetY - height_SceneToSimulate;
        SetSimulateClass();
        SetStrategy();
    }

    /// <summary>
    /// Adds one demo lesson item per entry of demoClassList. The items of an earlier call are
    /// removed first, so expand or collapse shows one set.
    /// </summary>
    private void SetSimulateClass()
    {
        // Moves the whole demo section to the cursor left by the scene step.
        Vector3 vec = simulateClass.transform.localPosition;
        simulateClass.transform.localPosition = new Vector3(vec.x, widgetY, vec.z);
        UITexture simulate_texture = simulateClass.transform.FindChild("Texture_Bg1_White").GetComponent<UITexture>();
        UITexture content_texture = simulateClass.transform.FindChild("Texture_Bg2_White").GetComponent<UITexture>();
        UILabel SimulateContent_Lb = content_texture.transform.FindChild("lb_SimulateContent").GetComponent<UILabel>();
        UISprite spriteSanJiao = content_texture.transform.FindChild("spr_SanJiao").GetComponent<UISprite>();

        simulateWidgetY = SimulateContent_Lb.transform.localPosition.y;
        float simulateTitleWidgetY = simulateWidgetY;
        
        // Gap from the text label to the item template, measured before the label is moved below.
        float height_SimulateContentToItem = SimulateContent_Lb.transform.localPosition.y - simulateClassItem.transform.localPosition.y;
        // The template stays hidden; only its clones are shown.
        simulateClassItem.SetActive(false);
        // GetComponentsInChildren without arguments finds only active objects. DestroyImmediate
        // removes the old clones at once, before the new ones are added in this same call.
        foreach (UIParentSimulateClassItem item in simulateClassItemList.GetComponentsInChildren<UIParentSimulateClassItem>())
        {
            DestroyImmediate(item.gameObject);
        }
        
        SimulateContent_Lb.text = goodCourse.demoClass;
        // Text height beyond one line; two lines at 34 each give 34. This amount pushes the items
        // down and enlarges the background.
        float demoClass_content_dis = SimulateContent_Lb.localSize.y - 1 * (SimulateContent_Lb.fontSize + SimulateContent_Lb.spacingY);
        if (demoClass_content_dis > 0 && !laidOut)
        {
            // Moving the label down by half the extra height keeps the top edge of a centred label
            // in place.
            Vector3 SimulateContent_Lb_vec = SimulateContent_Lb.transform.localPosition;
            SimulateContent_Lb.transform.localPosition = new Vector3(SimulateContent_Lb_vec.x, SimulateContent_Lb_vec.y - demoClass_content_dis / 2, SimulateContent_Lb_vec.z);
        }
        simulateWidgetY = simulateWidgetY- height_SimulateContentToItem;
        itemY = simulateClassItem.transform.localPosition.y;
        // The first item starts below the template's spot by the extra text height.
        itemY -= demoClass_content_dis;
        Vector3 simulateClassItemVec = simulateClassItem.transform.localPosition;
        for (int j = 0; j < goodCourse.demoClassList.Length(); j++)
        {

            UIParentSimulateClassItem jItemScript = NGUITools.AddChild(simulateClassItemList, simulateClassItem).GetComponent<UIParentSimulateClassItem>();
            jItemScript.gameObject.SetActive(true);

            jItemScript.SetContent(goodCourse.demoClassList.getValueByIndex(j).des, j);
            jItemScript.transform.localPosition = new Vector3(simulateClassItemVec.x, itemY, simulateClassItemVec.z);
            // After the loop, itemY sits one step past the last item.
            itemY = itemY- 162.4f;
            
        }
        // This works out to extra + 162.4 × item count − 649.6. Six items with an extra of 34 give
        // 358.8 of growth; two items with no extra give −324.8, so the background shrinks.
        float simulateTextureHeightDis = simulateClassItem.transform.localPosition.y - 649.6f - itemY;
        if (!laidOut) content_texture.height = content_texture.height + (int)simulateTextureHeightDis;
        Vector3 spriteSanJiaoVec = spriteSanJiao.transform.localPosition;
        if (!laidOut) spriteSanJiao.transform.localPosition = new Vector3(spriteSanJiaoVec.x, spriteSanJiaoVec.y - simulateTextureHeightDis, spriteSanJiaoVec.z);
        // The strategy section goes below by its editor gap plus the demo growth. The growth is
        // subtracted on every call, whether laid out before or not.
        widgetY = widgetY - simulateTextureHeightDis - height_SimulateToStrategy;
        
    }

    /// <summary>
    /// Places the strategy section at the cursor, shows or hides its text block, and rebuilds one
    /// method item per id in methodIDList.
    /// </summary>
    private void SetStrategy()
    {
        Vector3 vec = strategy.transform.localPosition;
        strategy.transform.localPosition = new Vector3(vec.x, widgetY, vec.z);
        UITexture simulate_texture = strategy.transform.FindChild("Texture_Bg1_White").GetComponent<UITexture>();
        UITexture content_texture = strategy.transform.FindChild("Texture_Bg2_White").GetComponent<UITexture>();
        UILabel SimulateContent_Lb = content_texture.transform.FindChild("lb_StrategyContent").GetComponent<UILabel>();
        // The item cursor starts at the template's spot.
        strategyWidgetY = goMethodItem.transform.localPosition.y;
        goMethodItem.SetActive(false);
        foreach (UIParentGoMethodItem item in goMethodItemList.GetComponentsInChildren<UIParentGoMethodItem>())
        {
            DestroyImmediate(item.gameObject);
        }
        // With no strategy text, the block is hidden and the cursor moves up by its height plus 2,
        // so the items take its place.
        if (string.IsNullOrEmpty(goodCourse.copingStrategies))
        {
            content_texture.gameObject.SetActive(false);
            strategyWidgetY = strategyWidgetY + content_texture.height + 2;
        }
        else
        {
            content_texture.gameObject.SetActive(true);
            SimulateContent_Lb.text = goodCourse.copingStrategies;
            // Text height beyond three lines.
            float copingStrategies_content_dis = SimulateContent_Lb.localSize.y - 3 * (SimulateContent_Lb.fontSize + SimulateContent_Lb.spacingY);
            if (copingStrategies_content_dis > 0)
            {
                Vector3 SimulateContent_Lb_vec = content_texture.transform.localPosition;
                if (!laidOut) content_texture.height = content_texture.height + (int)copingStrategies_content_dis;
                if (!laidOut) content_texture.transform.localPosition = new Vector3(SimulateContent_Lb_vec.x, SimulateContent_Lb_vec.y - copingStrategies_content_dis / 2, SimulateContent_Lb_vec.z);
                // Unlike the guarded resize above, this shift happens on every call, so the items
                // stay under the grown block.
                strategyWidgetY = strategyWidgetY - copingStrategies_content_dis;
            }
        }
            
            Vector3 goMethodItemVec = goMethodItem.transform.localPosition;
            for (int j = 0; j < goodCourse.methodIDList.Length; j++)
            {
                UIParentGoMethodItem jItemScript = NGUITools.AddChild(goMethodItemList, goMethodItem).GetComponent<UIParentGoMethodItem>();
                jItemScript.gameObject.SetActive(true);
                // The title comes from ParentMethodManager's methodList, looked up by the same id
                // that is passed to the item.
                jItemScript.SetContent(ParentMethodManager.getInstance().methodList.getValue(goodCourse.methodIDList[j]).title, goodCourse.methodIDList[j]);
                jItemScript.transform.localPosition = new Vector3(goMethodItemVec.x, strategyWidgetY, goMethodItemVec.z);
                // Example: with the template at −300 and 40 of extra text height, two items sit at
                // −340 and −660.7.
                strategyWidgetY = strategyWidgetY - 320.7f;
            }
        
    }

    /// <summary>
    /// Cache folder set by the last SetImageFromURL call and read by the image coroutines.
    /// LoadLocalImage rewrites it into a file URL.
    /// </summary>
    private string filePath;
    /// <summary>
    /// Makes sure the folder under persistentDataPath exists, then shows the image from the cache
    /// or from the network.
    /// </summary>
    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        
        filePath = Application.persistentDataPath + path;

        if (!System.IO.Directory.Exists(filePath))
        {
            System.IO.Directory.CreateDirectory(filePath);
        }
        SetAsyncImage(url, texture);
    }
    private void SetAsyncImage(string url, UITexture texture)
    {
        // Each cache file is named by the url's hash code inside that folder.
        if (!System.IO.File.Exists(filePath + url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, texture));
        }
        else
        {
            StartCoroutine(LoadLocalImage(url, texture));
        }
    }
    /// <summary>
    /// Fetches the image and, on error, retries up to three more times. A successful image is saved
    /// as PNG to the cache and shown; if every try fails, texture_Head is hidden.
    /// </summary>
    private IEnumerator DownloadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
		yield return www;
        Texture2D image;
        if (www.error != null)
        {
            int count = 3;
            while (count > 0 || www.error == null)
            {
                if (www.error != null)
                {
                    www = new WWW(url);
                    yield return www;
                    count--;
                }
                else
                {
                    image = www.texture;
                    byte[] pngData = image.EncodeToPNG();
                    System.IO.File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
                    texture.mainTexture = image;
                    break;
                }
            }
            if (www.error != null)
            {
                texture_Head.gameObject.SetActive(false);
            }
            yield return null; 
        }
        else
        {
            image = www.texture;
            byte[] pngData = image.EncodeToPNG();
            System.IO.File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }

    }
    private IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;

        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();
        int count = 3;
        while (count > 0)
        {
            if (pngData.Length < 1024)
            {
                www = new WWW(url);
                yield return www;
                image = www.texture;
                pngData = image.EncodeToPNG();
                count--;
            }
            else
            {
                break; 
            }    
        }          
        if (pngData.Length < 1024)
        {
            texture_Head.gameObject.SetActive(false);
        }
        else
        texture.mainTexture = www.texture;

    }

}
