/*
 * Holds four dials that cycle through values and checks them against 8, 8, 5, 1 after every tap. A
 * match that holds for half a second on the shelf input screen unlocks the shelf and fires
 * okevent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShelfInputSt05 : MonoBehaviour
{
	public Manager05	mana;

	[SerializeField] UnityEngine.Events.UnityEvent okevent;
	public List<SpriteController> btns = new List<SpriteController>();
	public List<Collider> btncols = new List<Collider>();
	
	List<int> btncnt = new List<int>{ 0, 0, 0, 0 };
	List<int> answers = new List<int>{ 8, 8, 5, 1 };
	
	bool	isclear;
	bool	isok;
	float	nontime;
	
	
	void Update ()
	{
		if( mana.up_screen.now_up != "UP_scr04_tanainput" ){ nontime = 0; return; }
		
		if( isclear && !isok ){
			nontime += Time.deltaTime;
			if( nontime >= 0.5f ){
				isok = true;
				AudioController.Play("open_lock");
				for( int i=0; i<btncols.Count; i++ ){
					btncols[i].enabled = false;
				}
				okevent.Invoke();
			}
		}
	}
	
	public void OnBtn( int num )
	{
		AudioController.Play("tap");
		btncnt[num]++;
		// Wraps past the last sprite, so a dial with 10 sprites goes from 9 back to 0.
		if( btncnt[num] == btns[num].sprite.Count ){
			btncnt[num] = 0;
		}
		btns[num].ChangeNum( btncnt[num] );
		
		BtnCheck();
	}
	
	void BtnCheck()
	{
		if( btncnt.ListEqual(answers) ){
			isclear = true;
		}else{
			isclear = false;
			// Any change away from the answer cancels a pending unlock.
			nontime = 0;
		}
	}
}
