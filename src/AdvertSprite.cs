/*
 * Shows a wide advert image on a UI texture and opens its link on request. Start subscribes a
 * handler to IAS.OnAdReceived that stores the image and URL in the static fields, then requests an
 * advert in scenes 1, 2 and 5. FixedUpdate copies the stored image to the UITexture each step, and
 * destroys the object once the AdvertRemoved pref is 1.
 */
using UnityEngine;
using FOG2.Enums;

public class AdvertSprite : MonoBehaviour
{
	public Texture2D FallbackTexture;

	static public Texture2D  AdvertTexture;
    static public string StoreLink;
    public static int AdvertSlot = 1;
	
	
	// Use this for initialization
	void Start()
	{
		m_IAS = GameObject.Find("IAS").GetComponent<IAS>();
		// Takes the wide adverts; the 450-wide ones are the scroll view's.
		IAS.OnAdReceived += (sender, e) => { if(e.Image.width != 450) { AdvertTexture = e.Image; StoreLink = e.AdInfo.AdUrl; } };
		if(Application.loadedLevel == 1)
		{
			StartCoroutine(m_IAS.GetAdvert ("1", AdSize.Wide));
		}
		if(Application.loadedLevel == 2)
		{
			StartCoroutine(m_IAS.GetAdvert( AdSize.Wide));
		}
		if(Application.loadedLevel == 5)
		{
			StartCoroutine(m_IAS.GetAdvert(AdSize.Wide));
		}
	}
	
	void FixedUpdate()
	{
		if(PlayerPrefs.GetInt("AdvertRemoved",0) ==1)
		{
			Destroy(this.gameObject);
		}
		if(AdvertTexture != null)
		{
			GetComponent<UITexture>().mainTexture = AdvertTexture;
		}
		
	}
	public IAS m_IAS;
	
	public void OpenStore()
	{
		Debug.Log(StoreLink);
		Application.OpenURL(StoreLink);
	}
	
	
	
	/// <summary>
	/// Requests the current slot, then advances it. Slots run from 1 to 8 and wrap, so the request
	/// after slot 8 is for slot 1.
	/// </summary>
	public void ShowNextAd()
	{
		StartCoroutine(m_IAS.GetAdvert("" + AdvertSlot, AdSize.Wide));
		if(AdvertSlot < 8)
		{
			AdvertSlot++;
		}
		else
		{
			AdvertSlot =1;
		}
	}
}
