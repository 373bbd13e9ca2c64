/*
 * Fades a full-screen sprite by changing only its alpha. The sprite starts opaque, and Update
 * lowers alpha to 0 over fadingTime seconds. FadeOut switches Update to raising alpha back to 1.
 * Awake publishes the last awakened component in Instance.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Fading")]
public class NGUIFading : MonoBehaviour {

    public static NGUIFading Instance = null;

    public UISprite fadingSprite;
    public float fadingTime = 1.5f;
    private float count = 0f;

    private bool fadingIn = true;

    private bool fadingOut = false;

    private Color color = new Color(1, 1, 1, 1);

    public void FadeOut()
    {
        fadingIn = false;
        fadingOut = true;
    }

    void Awake()
    {
        Instance = this;
        fadingSprite.color = color;
    }

    void Update()
    {

        if (fadingIn)
        {
            // With fadingTime 1.5 at 60 frames per second, each frame removes about 0.011, so a
            // fade takes about 90 frames. A fadingTime of 0 makes the step infinite, and alpha
            // snaps to its limit at once.
            color.a -= Time.deltaTime / fadingTime;
            if (color.a <= 0)
            {
                color.a = 0;
                fadingIn = false;
            }
            fadingSprite.color = color;
        }


        if (fadingOut)
        {
            color.a += Time.deltaTime / fadingTime;
            if (color.a >= 1)
            {
                color.a = 1;
                fadingOut = false;
            }

            fadingSprite.color = color;
        }

    }

}
