// Stand-in for the NGUI widgets and tweens that the scripts use: a label's text, a 2D sprite, and
// tweens. Nothing is drawn, so PlayForward does nothing.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UI2DSprite : MonoBehaviour { }

public class UITweener : MonoBehaviour {
	public void PlayForward() { }
}

public class TweenAlpha : UITweener { }

public class TweenPosition : UITweener { }
