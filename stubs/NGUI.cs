// Stand-in for NGUI, the UI plug-in: widgets that hold the values the game sets and reads back.
// Nothing is drawn; the host prints them. AnimationOrTween.Direction is NGUI's own enum, shipped in src/.
using AnimationOrTween;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = new Color(1, 1, 1, 1);
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1;
}

/// <summary>Slides a screen in (forward) or out (reverse); records which way it was last sent.</summary>
public class TweenPosition : MonoBehaviour
{
    public Direction direction = Direction.Reverse;

    public void Play(bool forward) { direction = forward ? Direction.Forward : Direction.Reverse; }
}
