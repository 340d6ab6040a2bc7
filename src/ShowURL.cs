using UnityEngine;

public class ShowURL : MonoBehaviour {
	// Use this for initialization
	void Start () {
		guiText.text = Application.absoluteURL;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
