/*
 * Records the order of four taps and compares it with a fixed answer after each tap. On a match,
 * Update waits half a second before unlocking and firing okevent; a fourth wrong tap fires ngevent
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxInputSt06 : MonoBehaviour
{
	public Manager06	mana;

	[SerializeField] UnityEngine.Events.UnityEvent okevent;
	[SerializeField] UnityEngine.Events.UnityEvent ngevent;
	public List<Collider> btncols = new List<Collider>();
	public List<GameObject> push_btn = new List<GameObject>();
	
	List<int> btncnt = new List<int>{ 1, 1, 1, 1 };
	/// <summary>
	/// Tapping buttons 4, 3, 1 and 2 in that order fills btncnt with exactly these values and
	/// clears the lock.
	/// </summary>
	List<int> answers = new List<int>{ 4, 3, 1, 2 };
	
	bool	isclear;
	bool	isok;
	float	nontime;
	int		pushcount;
	
	void Update ()
	{
		// Leaving the input screen restarts the half-second confirm delay.
		if( mana.up_screen.now_up != "UP_st6_up_uta_box2_input" ){ nontime = 0; return; }
		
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
		push_btn[num].GetComponent<SpriteRenderer>().color = Color.gray;
		
		// Colliders stay off from here until PushAnimAfter ends, and after a fourth tap until
		// pushcount is back to 0. This keeps pushcount between 0 and 3 at this index.
		btncnt[pushcount] = num;
		pushcount++;
		
		for( int i=0; i<btncols.Count; i++ ){
			btncols[i].enabled = false;
		}
		
		StartCoroutine( PushAnimEnd(num) );
	}
	
	IEnumerator PushAnimEnd( int i )
	{
		yield return new WaitForSeconds(0.1f);
		push_btn[i].GetComponent<SpriteRenderer>().color = Color.white;
		BtnCheck();
	}
	
	void BtnCheck()
	{
		if( btncnt.ListEqual(answers) ){
			isclear = true;
		}else{
			isclear = false;
			nontime = 0;
			
			// Fewer than four taps that do not match just wait for more input; only a finished
			// wrong sequence is reported.
			if( pushcount == 4 ){
				for( int i=0; i<btncols.Count; i++ ){
					push_btn[i].GetComponent<SpriteRenderer>().color = Color.gray;
				}
				AudioController.Play("error");
				btncnt = new List<int>{ 1, 1, 1, 1 };
				ngevent.Invoke();
			}
		}
		
		StartCoroutine( PushAnimAfter() );
	}
	
	IEnumerator PushAnimAfter()
	{
		yield return new WaitForSeconds(0.1f);
		
		if( pushcount == 4 ){
			yield return new WaitForSeconds(0.5f);
			pushcount = 0;
		}
		
		for( int i=0; i<btncols.Count; i++ ){
			push_btn[i].GetComponent<SpriteRenderer>().color = Color.white;
		}
		
		for( int i=0; i<btncols.Count; i++ ){
			btncols[i].enabled = true;
		}
	}
}
