/*
 * Shows one advert image from IAS on a UI texture and opens its store link from visitStore. Start
 * subscribes to the ad event and, after a random 0.2 to 2 second delay, opens reception. The
 * handler keeps the first 450-pixel-wide image, then closes reception until visitStore reopens it.
 */
using UnityEngine;
using System.Collections;
using FOG2.Events;
using FOG2.Enums;

public class ScrollViewAdvert : MonoBehaviour {

    public GameObject AdvertTexture;
    
    private GameObject IASObject;

    private string StoreLink;

    private bool IsReceivingAds;

    private void Start()
    {
        IAS.OnAdReceived += IAS_OnAdReceived;
        IASObject = GameObject.Find("IAS");
        StartCoroutine(RandomTimeForAdvert());
    }

    private void OnDestroy()
    {
        IAS.OnAdReceived -= IAS_OnAdReceived;
    }

    void IAS_OnAdReceived(object sender, EventAdArgs e)
    {
        // Images of any other width, or that arrive while reception is closed, are dropped.
        if (e.Image.width == 450 && IsReceivingAds)
        {
            AdvertTexture.GetComponent<UITexture>().mainTexture = e.Image;
            StoreLink = e.AdInfo.AdUrl;
            IsReceivingAds = false;
        }
    }

    private void FixedUpdate()
    {
        // Until a link is stored, every physics step starts another request coroutine.
        if (StoreLink == null)
        {
            StartCoroutine(IASObject.GetComponent<IAS>().GetAdvert(AdSize.MEDIUM_RECTANGLE));
        }
    }
	
    public void visitStore()
    {
        if (StoreLink != null)
        {
            Application.OpenURL(StoreLink);
            IsReceivingAds = true;
            StartCoroutine(IASObject.GetComponent<IAS>().GetAdvert(AdSize.MEDIUM_RECTANGLE));
        }
    }

    private IEnumerator RandomTimeForAdvert()
    {
        yield return new WaitForSeconds(Random.Range(0.2f, 2f));
        IsReceivingAds = true;
        StartCoroutine(IASObject.GetComponent<IAS>().GetAdvert(AdSize.MEDIUM_RECTANGLE));
    }
}
