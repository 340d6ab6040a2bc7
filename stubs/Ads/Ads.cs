// Stand-ins for the advert services: the IAS ad service (FOG2) and the interstitial network's InterstetialManager; no network, blank adverts.
using System;
using System.Collections;
using UnityEngine;
using FOG2.Enums;
using FOG2.Events;

namespace FOG2.Enums {
	public enum AdSize { Wide, MEDIUM_RECTANGLE }
}

namespace FOG2.Events {
	public class AdInfo { public string AdUrl; }
	public class EventAdArgs : EventArgs { public Texture2D Image; public AdInfo AdInfo; }
}

public class IAS : MonoBehaviour {
	public static event EventHandler<EventAdArgs> OnAdReceived;

	public IEnumerator GetAdvert(AdSize size) { return GetAdvert("0", size); }

	public IEnumerator GetAdvert(string slot, AdSize size) {
		yield return null;
		Texture2D image = size == AdSize.MEDIUM_RECTANGLE ? new Texture2D(450, 375) : new Texture2D(1024, 128);
		if (OnAdReceived != null)
			OnAdReceived(this, new EventAdArgs { Image = image, AdInfo = new AdInfo { AdUrl = "ias://store/" + size + "/" + slot } });
	}
}

public class InterstetialManager : MonoBehaviour {
	public bool[] LoadInterstitialInLevel;
	public int shown;

	public void DisplayInterstitial() {
		shown++;
		Debug.Log("Interstitial advert " + shown);
	}
}
