/*
 * Runs a four-dial combination lock for the UP_st7_up_tourou_input up screen. Each tap advances
 * one dial, wrapping at its sprite count, and hides the tapped button object for 0.1 s as press
 * feedback. The dial indices are compared with the fixed answer after every tap. Once the match
 * has held half a second on that screen, the colliders are disabled and okevent fires once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TourouInputSt07 : MonoBehaviour {

    public Manager07 mana;

    [SerializeField]
    UnityEvent okevent;

    public List<SpriteController> btns = new List<SpriteController>();

    public List<GameObject> btnobj = new List<GameObject>();
    public List<Collider> btncols = new List<Collider>();
    //クリアチェック用の配列
    List<int> btncnt = new List<int>() { 0, 0, 0, 0 };

    List<int> answers = new List<int>() { 3, 6, 1, 7 };

    bool isclear;
    bool isok;
    float nontime;

    void Update() {
        if(mana.up_screen.now_up == "UP_st7_up_tourou_input") {
            if (isclear && !isok) {
                nontime += Time.deltaTime;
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
        else
        {
            nontime = 0f;
        }

    }

    public void OnBtn(int num) {
        AudioController.Play("tap");

        // Hidden here and shown again by AfterButton. This gives a visible press without delaying
        // the check below.
        btnobj[num].SetActive(false);
        btncnt[num]++;
        // Example: with 8 sprites, index 7 steps to 8 and wraps to 0.
        if (btncnt[num] == btns[num].sprite.Count) {
            btncnt[num] = 0;//配列の数を超えたら最初に戻す
        }
        btns[num].ChangeNum(btncnt[num]);

        StartCoroutine(AfterButton(num));

        BtnCheck();
    }
    IEnumerator AfterButton(int num) {
        yield return new WaitForSeconds(0.1f);
        btnobj[num].SetActive(true);
    }

    /// <summary>
    /// Any mismatch also zeroes nontime, so the half-second wait starts over from the next match.
    /// </summary>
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
