/*
 * Checks a five-press sequence on buttons numbered from 1 against a fixed answer. Each press hides
 * that button's image, stores the number in the next slot and disables every collider. After 0.1 s
 * the image returns and the sequence is checked. A wrong fifth press fires errorevent and clears
 * the record; after a further 0.6 s pushcount returns to 0 and the colliders come back. A correct
 * sequence that holds half a second on the UP_st7_jyomae_zoom up screen plays the unlock sound,
 * disables the colliders and fires okevent once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class JomaeInputSt07 : MonoBehaviour {

    public Manager07 mana;

    [SerializeField]
    UnityEvent okevent;
    [SerializeField]
    UnityEvent errorevent;


    public List<Sprite> btns = new List<Sprite>();
    public List<Collider> btncols = new List<Collider>();

    public List<GameObject> push_btn = new List<GameObject>();

    /// <summary>
    /// The answers hold no 0, so the lists can only match once all five slots are filled.
    /// </summary>
    List<int> btncnt = new List<int>() { 0,0,0,0,0 };
    List<int> answers = new List<int>() { 5,4,1,5,4 };


    //クリア条件のチェック
    bool isclear;
    bool isok;
    float nontime;

    int pushcount;

    void Update() {
        if(mana.up_screen.now_up == "UP_st7_jyomae_zoom") {
            if(isclear && !isok) { 
                nontime += Time.deltaTime;
                if (nontime >= 0.5f) {
                    isok = true;
                    AudioController.Play("open_lock");
                    for(int i = 0; i < btncols.Count; i++) { 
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
    /// <summary>
    /// num is 1-based: button 1 uses push_btn[0], while its value goes into btncnt unchanged.
    /// </summary>
    public void OnBtn(int num) {
        AudioController.Play("tap");
        push_btn[num - 1].SetActive(false);
        // PushAnimAfter resets pushcount to 0 before it re-enables the colliders, which keeps this
        // index within 0 to 4.
        btncnt[pushcount] = num;
        pushcount++;
        // Input is blocked here and unblocked only at the end of PushAnimAfter, so a press cannot
        // arrive mid-animation.
        for (int i = 0; i < btncols.Count; i++) {
            btncols[i].enabled = false;
        }
        StartCoroutine(PushAnimEnd(num - 1));
    }
    IEnumerator PushAnimEnd(int i) {
        yield return new WaitForSeconds(0.1f);
        push_btn[i].SetActive(true);
        BtnCheck();
    }

    void BtnCheck() {
        if (MyExtention.ListEqual(btncnt, answers)) {
            isclear = true;
        }
        else {
            isclear = false;
            nontime = 0f;

            // Only a full, wrong sequence triggers the error. Shorter partial entries just wait
            // for more presses.
            if (pushcount == 5) {
                errorevent.Invoke();

                for (int i = 0; i < btncols.Count; i++) {
                    push_btn[i].SetActive(false);
                }
                this.btncnt = new List<int>() { 0, 0, 0, 0, 0 };
                
            }
            

        }
        StartCoroutine(PushAnimAfter());
    }
    IEnumerator PushAnimAfter() {
        yield return new WaitForSeconds(0.1f);
        if (pushcount == 5) {
            // The extra 0.5 s after a fifth press delays the reset before the buttons return.
            yield return new WaitForSeconds(0.5f);
            pushcount = 0;
            for (int i = 0; i < btncols.Count; i++) {
                push_btn[i].SetActive(true);
            }
        }
        for (int i = 0; i < btncols.Count; i++) {
            btncols[i].enabled = true;
        }
    }


}
