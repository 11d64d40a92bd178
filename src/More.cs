/*
 * Opens a developer's page in the device's app market whenever MoreUs is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class More : MonoBehaviour {

    public void MoreUs()
    {
        Application.OpenURL("market://developer?id=SampleStudio.Games");
    }
}
