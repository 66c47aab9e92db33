/*
 * Runs a five-wheel dial whose counters wrap at each wheel's sprite count. Update fires okevent
 * once, after the combination 1, 5, 9, 7, 4 has held for 0.5 seconds while UP_scr03_locker_input
 * is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockerInputSt04 : MonoBehaviour {
	public Manager04 mana;
	[SerializeField] UnityEngine.Events.UnityEvent okevent;
	public List<SpriteController> btns = new List<SpriteController>();
	public List<Collider> btncols = new List<Collider>();
	List<int> btncnt = new List<int>() { 0, 0, 0, 0, 0 };
	List<int> answers = new List<int>() { 1,5,9,7,4 };
	bool isclear = false;
	bool isok = false;
	/// <summary>
	/// Seconds the correct combination has been held. It resets whenever the combination breaks or
	/// another screen is up, so leaving and coming back restarts the 0.5-second wait.
	/// </summary>
	float nontime = 0;
	void Update() {
		if (mana.up_screen.now_up == "UP_scr03_locker_input") {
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
		if (btncnt[num] == btns[num].sprite.Count) {
			btncnt[num] = 0;
		}
		btns[num].ChangeNum(btncnt[num]);
		BtnCheck();
	}
	void BtnCheck() {
		if (MyExtention.ListEqual<int>(btncnt, answers)) {
			isclear = true;
		} else {
			isclear = false;
			nontime = 0;
		}
	}
}
