/*
 * Runs a four-dial combination lock. Each tap advances one dial's index, wrapping at that dial's
 * sprite count, and the indices are compared with a fixed answer after every tap. While the
 * UP_st8_last_box_input up screen is shown, Update waits until the match has held for half a
 * second. It then plays the unlock sound, disables every dial collider and fires okevent once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BoxInputSt08 : MonoBehaviour {
    public Manager08 mana;

    [SerializeField]
    UnityEvent okevent;

    public List<SpriteController> btns = new List<SpriteController>();

    public List<Collider> btncols = new List<Collider>();

    //クリアチェック用の配列
    List<int> btncnt = new List<int>() { 0, 0, 0, 0 };

    List<int> answers = new List<int>() { 2, 3, 4, 6 };

    bool isclear;
    bool isok;
    float nontime;

    void Update() {
        if(mana.up_screen.now_up == "UP_st8_last_box_input") {
            if (isclear && !isok) {
                nontime += Time.deltaTime;
                // isok latches so the unlock runs only once. Leaving the screen resets nontime, so
                // the half-second wait restarts on return.
                if(nontime >= 0.5f) {
                    isok = true;
                    AudioController.Play("open_lock");
                    for(int i = 0 ; i < btncols.Count; i++) {
                        btncols[i].enabled = false;
                    }
                    okevent.Invoke();
                }
            }
        }
        else {
            nontime = 0f;
        }

    }

    public void OnBtn(int num) {
        AudioController.Play("tap");

        btncnt[num]++;
        // Example: with 4 sprites, index 3 steps to 4, equals the count and wraps to 0.
        if (btncnt[num] == btns[num].sprite.Count) {
            btncnt[num] = 0;//配列の数を超えたら最初に戻す
        }
        btns[num].ChangeNum(btncnt[num]);

        BtnCheck();
    }
    

    void BtnCheck() {
        if (MyExtention.ListEqual(btncnt, answers)) {
            isclear = true;
        }
        else {
            isclear = false;
            nontime = 0f;
        }
    }
}
