using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one of its sprites, such as a dial digit, on its SpriteRenderer.
/// </summary>
public class SpriteController : MonoBehaviour {
	public List<Sprite> sprite;

	public void ChangeNum(int num) {
		GetComponent<SpriteRenderer>().sprite = sprite[num];
	}
}
