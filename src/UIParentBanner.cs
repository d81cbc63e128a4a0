/*
 * Runs a horizontal banner carousel whose state lives in static fields shared with each
 * UIParentBannerItem. Items and indicator dots are built once banner data exists, either at Start
 * or when the BANNER_SUCCESS event arrives, and auto scroll then moves list_currentIndex back and
 * forth. Items read that index to slide the panel, and Update moves the highlighted dot to match
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIParentBanner : MonoBehaviour
{

	public GameObject itemPrefab;
	public GameObject dotHuiPrefab;
	public GameObject dotBaiPrefab;

	public Transform ponitContainer;
	private GameObject bai;

	/// <summary>
	/// Horizontal spacing between banner items; items also use it to compute the panel's target x.
	/// </summary>
	public static int list_offset = 1080;

	private int start;

	private List<string> images = new List<string>();

	private bool isAutoDirectionRight = true;

	public bool isAutoScroll = true;
	public float autoScrollSecond = 4.0f;

	public static int list_count;

	public static GameObject ListPanel;
	public static int list_currentIndex;

	// Use this for initialization
	void Start()
	{
		ListPanel = gameObject;
		isAutoDirectionRight = true;
		if (ParentApp.getInstance().bannerList != null && ParentApp.getInstance().bannerList.Count > 0)
		{
			initBanner();
		}
	}

	void OnEnable()
	{
		ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.BANNER_SUCCESS, this.BannerSuccess);
	}

	void OnDisable()
	{
		ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.BANNER_SUCCESS, this.BannerSuccess);
	}


	void loadData()
	{
		for (int i = 0; i < 4; i++)
		{
			images.Add("images_" + (i + 1));
		}
	}

	void initItem()
	{
		int count = ParentApp.getInstance().bannerList.Count;

		int width = (count - 1) * 40;

		// Centers the dots on zero: with 4 banners the width is 120 and start is -60, giving dots
		// at -60, -20, 20 and 60.
		start = -width >> 1;

		for (int i = 0; i < count; i++)
		{
			ParentBannerItem vo = ParentApp.getInstance().bannerList[i];

			GameObject obj = (GameObject)NGUITools.AddChild(gameObject, itemPrefab);
			obj.transform.parent = transform;
			// Item i sits at x = i × 1080, so showing item i means moving the panel to -i × 1080.
			obj.transform.localPosition = new Vector3(i * list_offset, 794 - 90, 0f);
			UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
			obj.GetComponent<UIParentBannerItem>().ItemData = vo;

			GameObject dot = (GameObject)NGUITools.AddChild(ponitContainer.gameObject, dotHuiPrefab);

			dot.transform.localPosition = new Vector3(start + (i * 40), 30f, 0);
			dot.transform.localScale = new Vector3(1, 1, 1);
			dot.GetComponent<UISprite>().depth = 27;
		}

		list_count = count;
		list_currentIndex = 0;

		bai = (GameObject)NGUITools.AddChild(ponitContainer.gameObject, dotBaiPrefab);
		bai.GetComponent<UISprite>().depth = 28;

		setBaiPos();
	}

	void Update()
	{
		// Runs every frame because swipes in the items also change list_currentIndex.
		setBaiPos();
	}

	void setBaiPos()
	{
		if (bai != null)
		{
			bai.transform.localPosition = new Vector3(start + (list_currentIndex * 40), 30f, 0);
			bai.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	public void startAutoScroll()
	{
		if (isAutoScroll)
		{
			// The first step comes after autoScrollSecond seconds and then repeats at that
			// interval until endAutoScroll cancels it.
			InvokeRepeating("nextItem", autoScrollSecond, autoScrollSecond);
		}
	}

	public void endAutoScroll()
	{
		CancelInvoke("nextItem");
	}

	private void nextItem()
	{
		// Scrolls back and forth, and at either end one tick only flips direction; with 3 items
		// the index goes 0, 1, 2, 2, 1, 0, 0, 1.
		if (isAutoDirectionRight)
		{
			if (list_currentIndex < list_count - 1)
			{
				list_currentIndex++;
			}
			else
			{
				isAutoDirectionRight = false;
			}
		}
		else
		{
			if (list_currentIndex > 0)
			{
				list_currentIndex--;
			}
			else
			{
				isAutoDirectionRight = true;
			}
		}
	}

	void BannerSuccess(string strEvent, string args)
	{
		initBanner();
	}

	void initBanner()
	{
		initItem();
		startAutoScroll();
	}
}
