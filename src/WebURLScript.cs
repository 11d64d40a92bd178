using UnityEngine;
using UnityEngine.UI;

public class WebURLScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Both buttons open the same store developer page through Application.OpenURL.
	/// </summary>
	public void btnOne()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Daltania.Inc");
    }

    public void btnTwo()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Daltania.Inc");
    }

    // Update is called once per frame
    void Update () {
		
	}
}
