/*
 * Runs the stage 02 puzzle flow on top of GameManager through handlers bound to taps. Most
 * handlers check which item state is present in item.item_state and then advance private flags.
 * The tap must first run WaterAnim, and a later tap with item_zoukin1_u trades that item for
 * item_zoukin2. item_zoukin2 is used once both the wall and the padlock are clean. endcnt orders
 * the ending: NankinInputCleaar raises it to 1, the next BackBtnAction makes it 2 and starts
 * Genkananim, which makes it 3, and the back action after that reaches 4 and starts the stage
 * clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager02 : GameManager {
	[Header("St02変数")]
	[SerializeField] St02Obj st02 = default;
	[SerializeField] St02UpObj st02up = default;
	[SerializeField] St02ColObj st02col = default;
	[SerializeField] St02TweenObj st02tween = default;
	[System.Serializable] public class St02Obj {
		public GameObject scr00walldirty;

	}
	[System.Serializable] public class St02UpObj {
		public GameObject scr01_duster;
		public GameObject scr01_duster_u;
		public GameObject scr01_jyagus_01;
		public GameObject scr01_jyagus_02;
		public GameObject scr01_jyagu_water;
		public GameObject scr01_dirty;
		public GameObject scr01_genkan_open;
		public GameObject scr01_nankin_chean;
		public GameObject scr01_nankin_chean_u;
	}
	[System.Serializable] public class St02ColObj {
		public Collider scr01_dirty_col;
		public Collider scr00_wall_dirty_col;
	}
	[System.Serializable] public class St02TweenObj {
		public TweenAlpha scr01_dirty_u;
		public TweenAlpha scr00_dirty_w;
	}
	/// <summary>
	/// Ending step counter. BackBtnAction acts only on the values 1 and 3, and each of those
	/// branches increments it before starting its coroutine.
	/// </summary>
	private int endcnt = 0;
	/// <summary>
	/// Set once the wash succeeds. After that, WaterTapAction does nothing.
	/// </summary>
	private bool zoukinwash = false;
	private bool nankinclean = false;
	private bool wallclean = false;
	private bool farstgenkanup = false;
	private bool stageclear = false;
    private bool fasttaikukan = false;
    /// <summary>
    /// True from the start of WaterAnim until a back action stops the water. WaterTapAction needs
    /// it to be true before it will wash item_zoukin1.
    /// </summary>
    private bool wateranim = false;

    /// <summary>
    /// Runs base Start to completion first. It then sets up the tool bar and, after a 0.01-second
    /// wait, starts the music and the opening text.
    /// </summary>
    protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        ui.tool.move.btn_center.SetActive(false);
        ui.tool.move.btn_damy_center.SetActive(true);
        yield return new WaitForSeconds(0.01f);

		AudioController.PlayMusic("bgm_main");
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02開始", 0, true);
    }
	/// <summary>
	/// Passes the tapped objects to the base and logs the 2D object's name.
	/// </summary>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);
        string strname3d = string.Empty;
        string strname2d = string.Empty;
        if (obj3d != null) {
            strname3d = obj3d.name;
        }
        if (obj2d != null) {
            strname2d = obj2d.name;
            Debug.Log(strname2d);

        }
    }
    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);
        // While the dummy center button is active, the intro line has not been shown. The first
        // location change hides that button and shows the line, so this branch runs once.
        if (ui.tool.move.btn_damy_center.activeSelf) {
            ui.tool.move.btn_damy_center.SetActive(false);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ02セリフ", 0, true);
        }
    }
    public override void BackBtnAction() {
        base.BackBtnAction();
		if (endcnt == 1) {
			endcnt += 1;
			UpscreenClose(true);
            UpscreenShow("UP_scr01_genkan", "upscreen", false);
			// StartCoroutine runs Genkananim up to its first wait at once, so endcnt is already 3
			// when this call returns.
			UpEventStop(true);
			StartCoroutine(Genkananim());
		} else if (endcnt == 3) {
            endcnt += 1;
            UpEventStop(true);
            StartCoroutine(Clear_two());
        }

        // Any back action while the water runs stops the sound, hides the water and clears
        // wateranim. The wash therefore has to happen before leaving.
        if (wateranim) {
            wateranim = false;
            AudioController.Stop("water");
            st02up.scr01_jyagu_water.SetActive(false);
        }
    }
	IEnumerator Genkananim() {
		endcnt += 1;
		yield return new WaitForSeconds(1.0f);
		st02up.scr01_genkan_open.SetActive(true);
		AudioController.Play("genkan");
		yield return new WaitForSeconds(1.5f);
        TextShow("ステージ02セリフ", 16, true);
        ui.tool.action.obj.SetActive(true);
        stageclear = true;
	}
	/// <summary>
	/// The wall gets cleaned only when item_zoukin2_u is selected and the dirty wall is still
	/// shown. Otherwise the line shown depends on whether item_zoukin1_u is selected and on whether
	/// the wall was already cleaned.
	/// </summary>
	public void WallCleaner() {
		if (item.item_state.Contains("item_zoukin2_u") && st02.scr00walldirty.activeSelf) {
            //ゾウキンで 壁 が掃除された＞
            if (!wallclean) AudioController.Play("fuku");
            wallclean = true;
            // If the padlock was cleaned first, this call sets the second flag and item_zoukin2 is
            // used here.
            if (nankinclean && wallclean) ItemUse("item_zoukin2");
			UpEventStop(true);
			StartCoroutine(WallCleanAnim());
        } else if (item.item_state.Contains("item_zoukin1_u")) {
            //ダスターで壁を掃除しようとした＞
			TextShow("ステージ02セリフ", 10, true);
        } else if (!wallclean) {
			//何もついてない時壁を掃除しようとした＞
			TextShow("共通セリフ", 8, true);
		} else if(wallclean) {
            //掃除違った時壁を掃除しようとした＞
            TextShow("ステージ02セリフ", 14, true);
        }
	}
	/// <summary>
	/// Hides the dirty wall at once, plays the fade tween and releases the event lock after 1
	/// second.
	/// </summary>
	IEnumerator WallCleanAnim() {
		st02.scr00walldirty.SetActive(false);
		st02tween.scr00_dirty_w.PlayForward();
		yield return new WaitForSeconds(1.0f);
		UpEventStop(false);
	}

	public void TaikukanMove() {
        OnUpCommon("UP_scr01_taikukan");
        // The line appears only on the first entry to UP_scr01_taikukan.
        if (!fasttaikukan) {
            fasttaikukan = true;
            TextShow("ステージ02セリフ", 18, true);
        }
    }

	public void GetScr01Duster() {
		// While the duster object is active it has not been taken yet. After it is taken, a tap
		// shows a different line.
		if (st02up.scr01_duster.activeSelf) {
            st02up.scr01_duster.SetActive(false);
            st02up.scr01_duster_u.SetActive(false);
            ItemGet("item_zoukin1", false, true);
            UpscreenShow("item_zoukin1", "upscreen", false);
            TextShow("アイテムゲット時St02", 0, true);
		} else {
			//ぞうきんを持っている時に
			TextShow("ステージ02セリフ", 3, true);
		}
	}
	public void WaterTapAction() {
		// The first tap, made without the water running, starts WaterAnim. A later tap with
		// item_zoukin1_u while the water still runs does the wash. A tap while the water runs with
		// any other selection does nothing.
		if (!zoukinwash) {
			if (item.item_state.Contains("item_zoukin1_u") && wateranim) {
                //蛇口タップぞうきん付アニメ終了後＞
				zoukinwash = true;
                UpEventStop(true);
				StartCoroutine(ZokinWashi());
				ItemUse("item_zoukin1");
				ItemGet("item_zoukin2",false,true);
				UpscreenShow("item_zoukin2", "upscreen", false);
				TextShow("アイテムゲット時St02", 2, true);
			} else if(!wateranim){
                //蛇口タップアニメ未発動＞
                UpEventStop(true);
                StartCoroutine(WaterAnim());
			}
        }
	}
    IEnumerator ZokinWashi() {
        yield return AudioController.Play("zoukin");
		UpEventStop(false);
    }
    /// <summary>
    /// The loop runs twice, for i = 0 and 1, and toggles the two tap objects on each pass, 0.5
    /// seconds apart. The water starts on the second pass, and the lock is released about 1 second
    /// after the start.
    /// </summary>
    IEnumerator WaterAnim() {
        wateranim = true;
        int roule = 1;
        for (int i = 0; i <= roule; i++) {
            AudioController.Play("jyaguchi");
            st02up.scr01_jyagus_01.SetActive(!st02up.scr01_jyagus_01.activeSelf);
            st02up.scr01_jyagus_02.SetActive(!st02up.scr01_jyagus_02.activeSelf);
            if(i == 1) {
                AudioController.Play("water");
                st02up.scr01_jyagu_water.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
        UpEventStop(false);
    }

	/// <summary>
	/// There is no check that the padlock is still dirty. Instead, scr01_dirty_col is disabled once
	/// cleaning succeeds.
	/// </summary>
	public void NankinjyoClean() {
		//南京錠クリックで＞
		if (item.item_state.Contains("item_zoukin2_u")) {
			//ゾウキンで 南京錠 が掃除された＞
			if (!nankinclean) AudioController.Play("fuku");
			nankinclean = true;
			UpEventStop(true);
			st02col.scr01_dirty_col.enabled = false;
            if (nankinclean && wallclean) ItemUse("item_zoukin2");
			StartCoroutine(NankinjyoCleanAnim());
        } else if (item.item_state.Contains("item_zoukin1_u")) {
            TextShow("ステージ02セリフ", 10, true);
        } else {
			//違うアイテムで南京錠を掃除しようとした＞
			TextShow("共通セリフ", 8, true);
		}
	}

	/// <summary>
	/// The hint line waits until the 1-second fade has ended and the lock is released.
	/// </summary>
	IEnumerator NankinjyoCleanAnim() {
		st02up.scr01_dirty.SetActive(false);
		st02tween.scr01_dirty_u.PlayForward();
		yield return new WaitForSeconds(1.0f);
		UpEventStop(false);
        //南京錠の掃除に成功して開け方に気付くセリフ
        TextShow("ステージ02セリフ", 12, true);
	}

	/// <summary>
	/// Moves endcnt from 0 to 1, leaves the up screen, hides both scr01_nankin_chean objects and
	/// locks events. The next back action continues the ending.
	/// </summary>
	public void NankinInputCleaar() {
		endcnt += 1;
		UpscreenBack();
		ui.tool.top.obj.SetActive(false);
		st02up.scr01_nankin_chean.SetActive(false);
		st02up.scr01_nankin_chean_u.SetActive(false);
		AudioController.Play("jyoumae");
		UpEventStop(true);
		ui.tool.action.obj.SetActive(true);
		TextShow("共通セリフ", 2, true);
	}

	public void GenkanFarst() {
		// The first door tap only shows a line. Later taps open UP_scr01_door.
		if (!farstgenkanup) {
			farstgenkanup = true;
			TextShow("ステージ02セリフ", 6, true);
		} else {
			OnUpCommon("UP_scr01_door");
		}
	}
	IEnumerator Clear_two() {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(StageClear());
    }
}
