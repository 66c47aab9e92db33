/*
 * Checks a tapped button sequence against the fixed answer list 1, 2, 3 and reports the result
 * through two serialized events. OnBtn records each tapped index and greys that button while every
 * collider is off, and IBtnAfter restores them 0.1 seconds later. OnOkBtn compares the taps with
 * the answer until the first match. A match fires okevent and leaves the colliders off. A mismatch
 * clears the taps, greys every button and fires ngevent, and INGAfter restores the buttons after
 * 0.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxInputSt03 : MonoBehaviour {
    public Manager03 mana;
    [SerializeField] UnityEngine.Events.UnityEvent okevent;
    [SerializeField] UnityEngine.Events.UnityEvent ngevent;
    public List<GameObject> btns;
    public List<Collider> btncols;
    public GameObject okbtn;
    List<int> pushes = new List<int>();
    List<int> answers = new List<int>() { 1, 2, 3 };
    bool isclear = false;
    public void Reset() {
        pushes.Clear();
    }
    public void OnBtn(int num) {
		AudioController.Play("tap");
        mana.TextClose();
        pushes.Add(num);
        btns[num].GetComponent<SpriteRenderer>().color = Color.gray;

		for (int i = 0; i < btncols.Count; i++) {
			btncols[i].enabled = false;
		}
        StartCoroutine(IBtnAfter(num));

    }
    IEnumerator IBtnAfter(int num) {
        yield return new WaitForSeconds(0.1f);

        btns[num].GetComponent<SpriteRenderer>().color = Color.white;
		for (int i = 0; i < btncols.Count; i++) {
			btncols[i].enabled = true;
		}
	}
	public void OnOkBtn() {
		// The OK button is greyed before the check and only INGAfter whitens it again, so after a
		// match it stays grey.
		okbtn.GetComponent<SpriteRenderer>().color = Color.gray;
		if (!isclear) {
			if (MyExtention.ListEqual<int>(pushes, answers)) {
				AudioController.Play("open_lock");
				isclear = true;

				for (int i = 0; i < btncols.Count; i++) {
					btncols[i].enabled = false;
				}
				okevent.Invoke();
			} else {
				//リセットとＮＧボタンね
				pushes.Clear();
				for (int j = 0; j < btns.Count; j++) {
					btns[j].GetComponent<SpriteRenderer>().color = Color.gray;
				}

				for (int i = 0; i < btncols.Count; i++) {
					btncols[i].enabled = false;
				}
				ngevent.Invoke();
				AudioController.Play("error");
				StartCoroutine(INGAfter());
			}
		}
	}

	IEnumerator INGAfter() {
		yield return new WaitForSeconds(0.5f);
		okbtn.GetComponent<SpriteRenderer>().color = Color.white;
		for (int i = 0; i < btns.Count; i++) {
			btns[i].GetComponent<SpriteRenderer>().color = Color.white;
		}

		for (int i = 0; i < btncols.Count; i++) {
			btncols[i].enabled = true;
		}
	}
}
