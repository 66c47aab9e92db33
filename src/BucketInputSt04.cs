/*
 * Runs a five-wheel dial. Each OnBtn call advances one wheel's counter and wraps it to 0 when it
 * reaches that wheel's sprite count. BtnCheck marks whether the counters equal 7, 2, 5, 9, 1.
 * Update fires okevent once, and only after that combination has held for 0.5 seconds while
 * UP_scr03_chain_dial is the open screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketInputSt04 : MonoBehaviour {
	public Manager04 mana;
	[SerializeField] UnityEngine.Events.UnityEvent okevent;
	public List<SpriteController> btns = new List<SpriteController>();
	public List<Collider> btncols = new List<Collider>();
	List<int> btncnt = new List<int>() { 0, 0, 0, 0, 0 };
	List<int> answers = new List<int>() { 7, 2, 5, 9, 1 };
	bool isclear = false;
	bool isok = false;
	float nontime = 0;
	void Update() {
		if (mana.up_screen.now_up == "UP_scr03_chain_dial") {
			if (isclear && !isok) {
				nontime += Time.deltaTime;
				if (nontime >= 0.5f) {
					isok = true;
					AudioController.Play("open_lock");
					for (int i = 0; i < btncols.Count; i++) {
						btncols[i].enabled = false;
					}
					okevent.Invoke();
				}
			}
		} else {
			nontime = 0;
		}
	}
	public void OnBtn(int num) {
		AudioController.Play("tap");
		btncnt[num]++;
		// With 10 sprites on a wheel, counter 9 plus one gives 10, which wraps to 0.
		if (btncnt[num] == btns[num].sprite.Count) {
			btncnt[num] = 0; 
		}
		btns[num].ChangeNum(btncnt[num]);
		BtnCheck();
	}
	void BtnCheck() {
		if (MyExtention.ListEqual<int>(btncnt,answers)) {
			isclear = true;
		} else {
			isclear = false;
			nontime = 0;
		}
	}
}
