/*
 * Starts the TapsellPlus SDK with the app key on Start and logs either the initialized ad network
 * name or the error.
 */
using UnityEngine;

public class TapsellManager : MonoBehaviour
{
    private string Key =
        "YOUR_TAPSELL_APP_KEY";

    private void Start()
    {
        TapsellPlusSDK.TapsellPlus.Initialize(Key, adNetworkName => { Debug.Log(adNetworkName
                                                  + " Initialized Successfully."); }, error =>
            {
                Debug.Log(error.ToString());
            }
        );
    }
}
