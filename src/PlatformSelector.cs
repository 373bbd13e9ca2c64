/*
 * Keeps its object active only when the running platform matches platform and, on Android,
 * Statics.currentAndroidStore also matches androidExtraInfo. In every other case Start deactivates
 * the object.
 */
using UnityEngine;

public class PlatformSelector : MonoBehaviour
{
    public RuntimePlatform platform;

    public AndroidStore androidExtraInfo;

    void Start()
    {
        if (Application.platform != platform)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (platform == RuntimePlatform.Android)
            {
                if (Statics.currentAndroidStore == androidExtraInfo)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
    }
}
