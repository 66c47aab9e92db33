/*
 * Builds a typed passcode by adding one fixed character per button to a label. On OK it compares
 * the whole label with the first entry of textanswer. A match turns off the button colliders and
 * fires okevent1; a miss fires ngevent and clears the label so typing starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class St05PassInput : MonoBehaviour
{
	[SerializeField] UnityEngine.Events.UnityEvent okevent1;
	[SerializeField] UnityEngine.Events.UnityEvent ngevent;
	
	public UILabel					text;
	public List<UI2DSprite>			btnlabels;
	public List<Collider2D>			btncols;
	/// <summary>
	/// Only textanswer[0] is compared, so the list needs at least one entry; any other entries have
	/// no effect here.
	/// </summary>
	public List<string>				textanswer;
	
	private int			okcnt;
	private bool		inputok;
	
	/// <summary>
	/// Each of the twenty button handlers plays the tap sound and adds its one character to the end
	/// of the label. There is no length limit and no delete, so a wrong entry is only undone by a
	/// failed OK.
	/// </summary>
	public void OnPassBtn0()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "あ";
	}
	public void OnPassBtn1()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "に";
	}
	public void OnPassBtn2()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "う";
	}
	public void OnPassBtn3()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "さ";
	}
	public void OnPassBtn4()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ど";
	}
	public void OnPassBtn5()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "り";
	}
	public void OnPassBtn6()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "い";
	}
	public void OnPassBtn7()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ひ";
	}
	public void OnPassBtn8()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "げ";
	}
	public void OnPassBtn9()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "な";
	}
	public void OnPassBtn10()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "た";
	}
	public void OnPassBtn11()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ご";
	}
	public void OnPassBtn12()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "も";
	}
	public void OnPassBtn13()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ん";
	}
	public void OnPassBtn14()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ぶ";
	}
	public void OnPassBtn15()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "か";
	}
	public void OnPassBtn16()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "の";
	}
	public void OnPassBtn17()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "く";
	}
	public void OnPassBtn18()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "ほ";
	}
	public void OnPassBtn19()
	{
		AudioController.Play("tap");
		if( text.text == string.Empty ) { text.text = string.Empty; }
		text.text += "て";
	}
	
	public void OnOkBtn()
	{
		// The comparison is exact, so both the order and the count of characters must match; one
		// extra tap makes the answer fail.
		if( text.text == textanswer[0] ) { 
			inputok = true;
		}
		else { 
			inputok = false;
		}
		
		// Turning off every button collider after success keeps the pad from taking more input, so
		// the accepted text stays as entered.
		if( inputok ){
			for( int i=0; i<btncols.Count; i++ ){
				btncols[i].enabled = false;
			}
			okevent1.Invoke();
		}
		else {
			ngevent.Invoke();
			// Clearing the label here, together with ngevent, lets the player retry from an empty
			// label with the buttons still on.
			text.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Waits 1.5 seconds, then clears the label and turns every button collider back on.
	/// </summary>
	IEnumerator IActkey()
	{
		yield return new WaitForSeconds(1.5f);
		text.text = string.Empty;
		
		for( int i=0; i<btncols.Count; i++ ){
			btncols[i].enabled = true;
		}
	}
}
