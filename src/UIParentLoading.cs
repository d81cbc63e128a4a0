using UnityEngine;

public class UIParentLoading : MonoBehaviour
{

	public GameObject loadingGo;

    public static UIParentLoading instance;

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void show()
	{
	    if(loadingGo!=null)
	    {
	        loadingGo.SetActive(true);
	    }
	
	}

	public void hide()
	{
	    // Unlike show, this has no null check.
	    loadingGo.SetActive(false);
	
	}
}
