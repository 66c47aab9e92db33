/*
 * Builds a kana passphrase in a label from twenty buttons, each appending one character, and
 * checks it when OK is pressed. A match with the first entry of textanswer disables every button
 * collider, plays the tap sound and fires okevent1. A mismatch fires ngevent and empties the label
 * so entry starts over. IActkey clears the label and re-enables the colliders after 1.5 s.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

public class St07PassInput : MonoBehaviour {

    [SerializeField]
    UnityEvent okevent1;
    [SerializeField]
    UnityEvent ngevent;

    /// <summary>
    /// Holds the entered text. The buttons append to it, and OnOkBtn compares it and clears it on a
    /// mismatch.
    /// </summary>
    public UILabel text;

    public List<UI2DSprite> btnlabels = new List<UI2DSprite>();
    public List<Collider2D> btncols = new List<Collider2D>();

    /// <summary>
    /// Only index 0 is compared, so this list needs at least one entry.
    /// </summary>
    public List<string> textanswer = new List<string>();

    //win1の個数
    int okcnt;

    //win1の個数がMAXになったらウィンドウ２表示
    bool inputok;



    /// <summary>
    /// Each OnPassBtnN plays the tap sound and appends one character. For example, OnPassBtn0 then
    /// OnPassBtn1 leave the label reading ちく.
    /// </summary>
    public void OnPassBtn0() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        // There is no length limit; the text keeps growing until OnOkBtn clears it on a mismatch.
        text.text += "ち";


    }

    public void OnPassBtn1() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "く";


    }

    public void OnPassBtn2() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "た";


    }

    public void OnPassBtn3() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "ね";


    }

    public void OnPassBtn4() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "ら";


    }

    public void OnPassBtn5() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "み";


    }

    public void OnPassBtn6() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "お";


    }

    public void OnPassBtn7() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "う";


    }

    public void OnPassBtn8() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "な";


    }

    public void OnPassBtn9() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "む";


    }

    /// <summary>
    /// Buttons 10 to 19 follow the same pattern, each appending its own single character.
    /// </summary>
    public void OnPassBtn10() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "い";


    }

    public void OnPassBtn11() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "げ";


    }

    public void OnPassBtn12() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "の";


    }

    public void OnPassBtn13() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "れ";


    }

    public void OnPassBtn14() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "し";


    }

    public void OnPassBtn15() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "が";


    }

    public void OnPassBtn16() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "る";


    }

    public void OnPassBtn17() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "え";


    }

    public void OnPassBtn18() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "か";


    }

    public void OnPassBtn19() {
        AudioController.Play("tap");
        if (text.text == string.Empty) {
            text.text = string.Empty;
        }
        text.text += "つ";


    }



    //win2
    public void OnOkBtn() {
        // C# string == is an exact ordinal comparison, so the label must equal textanswer[0]
        // character for character.
        if (text.text == textanswer[0]) {
            inputok = true;
        }
        else {
            inputok = false;
        }

        if (inputok) {
            // Colliders are disabled before okevent1 fires, so no further characters can be
            // entered after a success.
            for (int i = 0; i < btncols.Count; i++) {
                btncols[i].enabled = false;
            }
            AudioController.Play("tap");
            okevent1.Invoke();
        }
        else {
            // On a miss the colliders stay enabled and the label is emptied at once.
            ngevent.Invoke();
            text.text = string.Empty;
        }
        
    }

    /// <summary>
    /// Clears the label after 1.5 s and re-enables every collider, undoing the lock set on success.
    /// </summary>
    IEnumerator IActkey() {
        yield return new WaitForSeconds(1.5f);
        text.text = string.Empty;
        for (int i = 0; i < btncols.Count; i++) {
            btncols[i].enabled = true;
        }

    }
}
