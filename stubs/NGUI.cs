// Stand-in for the NGUI widgets and tweens that the scripts use: a label's text, a 2D sprite, and
// tweens whose PlayForward records that they played forward. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UI2DSprite : MonoBehaviour { }

public class UITweener : MonoBehaviour {
	/// <summary>True once PlayForward has run.</summary>
	public bool playedForward;
	public void PlayForward() { playedForward = true; }
}

public class TweenAlpha : UITweener { }

public class TweenPosition : UITweener { }
