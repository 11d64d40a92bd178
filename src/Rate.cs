using UnityEngine;

public class Rate : MonoBehaviour
{
	
	public void RateUs()
	{

		// The market scheme opens only where an Android store app handles it.
		Application.OpenURL("market://details?id=com.example.bounceball");

	}
}
