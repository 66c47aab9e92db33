/*
 * Checks a tapped number sequence against a fixed six-entry answer list and fires okevent on a
 * match. Each tap appends a button index to pushes and briefly grays that button while all
 * colliders are off. OnOkBtn then either locks the puzzle as cleared or clears the input and
 * resets the visuals after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BookInputSt05 : MonoBehaviour
{
    public Manager05 mana;
    [SerializeField]
    UnityEvent okevent;

    //numberのボタンのオブジェクト達
    public List<GameObject> btns;

    public List<Collider> btncols;


    //押すボタンのリスト
    List<int> pushes = new List<int>();
    //答えのリスト
    List<int> answers = new List<int>()
    {
        1,
        0,
        1,
        1,
        0,
        1
    };

    /// <summary>
    /// Once true, OnOkBtn ignores every later press.
    /// </summary>
    bool isclear = false;

    //OKボタンのゲームオブジェクトのマテリアル
    public GameObject okbtn;


  


    public void Reset()
    {
        pushes.Clear();
    }



    /// <summary>
    /// num is both the index into btns and the value stored, so it must lie in 0..btns.Count-1.
    /// </summary>
    public void OnBtn(int num)
    {
        AudioController.Play("tap");
        mana.TextClose();
        pushes.Add(num);

        btns[num].GetComponent<SpriteRenderer>().color = Color.gray;
        // Turning all colliders off until IBtnAfter runs means one tap adds exactly one entry.
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }
        StartCoroutine(IBtnAfter(num));
    }

    IEnumerator IBtnAfter(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].GetComponent<SpriteRenderer>().color = Color.white;
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }

    public void OnOkBtn()
    {
        okbtn.GetComponent<SpriteRenderer>().color = Color.gray;
        if (!isclear)
        {
            // For example, taps 1,0,1,1,0,1 match answers; any other sequence, including a shorter
            // one, takes the else branch.
            if (pushes.ListEqual(answers))
            {
                AudioController.Play("open_lock");
                isclear = true;
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                okevent.Invoke();
            }
            else
            {
                // A wrong attempt discards the whole input, so the player must enter all six
                // digits again.
                pushes.Clear();
                for (int i = 0; i < btns.Count; i++)
                {
                    btns[i].GetComponent<SpriteRenderer>().color = Color.gray;
                }
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                StartCoroutine(INGAfter());
            }
        }
    }

    /// <summary>
    /// After the failure pause this restores the OK button and all number buttons and re-enables
    /// input.
    /// </summary>
    IEnumerator INGAfter()
    {

        yield return new WaitForSeconds(0.5f);
        okbtn.GetComponent<SpriteRenderer>().color = Color.white;
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].GetComponent<SpriteRenderer>().color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
