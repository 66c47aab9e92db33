/*
 * Runs the stage 03 puzzle flow on top of GameManager through handlers bound to taps. The middle
 * parasol reveals item_driver until it is taken. item_driver_u removes the screw, after which the
 * floor lid opens and enables the glass and box colliders. Once BoxInputClear has run, GetCutter
 * trades item_box for item_cutter1 and GetCutter2 trades that for item_cutter2. Cutting the string
 * with item_cutter2_u slides the white board away. endevent orders the ending: WhiteBoardMoveAnim
 * sets it to 1, the next BackBtnAction makes it 2 and starts WhiteWindowMoveAnim, which makes it
 * 3, and the back action after that reaches 4 and starts Clear_three.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager03 : GameManager {
	[Header("St03変数")]
	[SerializeField] St03Obj st03 = default;
	[SerializeField] St03UpObj st03up = default;
	[SerializeField] St03ColObj st03col = default;
	[SerializeField] St03TweenObj st03tween = default;
	[System.Serializable] public class St03Obj {
		public GameObject whitebord_obj;
	}
	[System.Serializable] public class St03UpObj {
		public GameObject scr02parasoul_01;
		public GameObject scr02parasoul_02;
		public GameObject scr02parasoul_03;
		public GameObject scr02parasoul_driver;
		public GameObject scr02_unfloor_neji;
		public GameObject scr02_unfloor_futa;
		public GameObject scr02_unfloor_grass;
		public GameObject scr02_unfloor_box;
		public GameObject item_grass_body;
		public GameObject item_grass_tag;
		public GameObject item_box_futa;
		public GameObject item_cutter;
		public GameObject scr02_himo;
		public GameObject scr02_himo_u;
        public GameObject st03_drivar_dark;
		public GameObject cutter01;
		public GameObject cutter02;
	}
	[System.Serializable] public class St03ColObj {
		public Collider scr02_grass_col;
		public Collider scr02_box_col;
		public Collider scr02_white_board_col;
		public Collider window_last_col;
		public Collider cutter_col;
	}
	[System.Serializable] public class St03TweenObj {
		public TweenPosition white_board_move;
		public TweenPosition window_move;
	}
	/// <summary>
	/// Ending step counter. BackBtnAction acts only on the values 1 and 3. ClearAction neither
	/// reads nor changes it.
	/// </summary>
	private int endevent = 0;
	/// <summary>
	/// Once the driver is taken, emptying the middle parasol no longer reveals it.
	/// </summary>
	private bool getdriver = false;
	private bool boxinputclear = false;
	private bool himocut = false;

    protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
        ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.top.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);

		AudioController.PlayMusic("bgm_main");
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03開始", 0, true);
    }
	protected override void StageUpdate() {
        //ステージ毎の更新処理
    }
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);
        string strname3d = string.Empty;
        string strname2d = string.Empty;
        if (obj3d != null) {
            strname3d = obj3d.name;
            Debug.Log("                      "+strname3d);
        }
        if (obj2d != null) {
            strname2d = obj2d.name;
            
        }
    }
    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);
    }

	public override void BackBtnAction() {
		base.BackBtnAction();

		// With no up screen open, the parasols and the floor lid are shown again, so they return
		// each time the player backs out to the main view.
		if(!up_screen.isUp) {
			if(st03up.scr02parasoul_01 != null) {
				st03up.scr02parasoul_01.SetActive(true);
				st03up.scr02parasoul_02.SetActive(true);
				st03up.scr02parasoul_03.SetActive(true);
			}
			if(st03up.scr02_unfloor_futa != null) {
				st03up.scr02_unfloor_futa.SetActive(true);
			}
		}
		// When item_grass_body is assigned, any back action resets the glass to its body side and
		// undoes ShowTag.
		if(st03up.item_grass_body != null) {
			st03up.item_grass_tag.SetActive(false);
            st03up.item_grass_body.SetActive(true);
		}

		if (endevent == 1) {
            endevent += 1;
            ui.tool.action.obj.SetActive(false);
            ui.tool.top.obj.SetActive(false);
            StartCoroutine(WhiteWindowMoveAnim());
        } else if(endevent == 3) {
            endevent += 1;
            UpEventStop(true);
            StartCoroutine(Clear_three());
        }
    }
    public void KanbanZoom() {
        // UP_scr02_kanban2 opens only with item_glass_u selected. Any other selection makes the
        // tap do nothing.
        if (item.item_state.Contains("item_glass_u")) {
            OnUpCommon("UP_scr02_kanban2");
        }
    }
    public void KasatateAction(int i) {
        // Cases 0 to 2 hide the left, middle and right parasols, and only case 1 can reveal the
        // driver. Case 3 takes the driver, and other values do nothing.
        switch (i) {
            //左の箱
            case 0:
                AudioController.Play("put");
                st03up.scr02parasoul_01.SetActive(false);
                break;
            //真ん中の箱
            case 1:
                AudioController.Play("put");
                st03up.scr02parasoul_02.SetActive(false);
                if (!getdriver) {
                    st03up.scr02parasoul_driver.SetActive(true);
                }
                break;
            //右の箱
            case 2:
                AudioController.Play("put");
                st03up.scr02parasoul_03.SetActive(false);
                break;
            //入って出てきたドライバー
            case 3:
                getdriver = true;
                st03up.scr02parasoul_driver.SetActive(false);
                st03up.st03_drivar_dark.SetActive(false);
                ItemGet("item_driver", false, true);
                UpscreenShow("item_driver", "upscreen", false);
                TextShow("アイテムゲット時St03", 4, true);
                break;
            default:
                break;
        }
    }
    public void UnfloorNeji() {
        // The first check wins whenever item_driver_u is selected. The lid opens only after the
        // screw is hidden and while the lid is still shown. Every other case shows a hint line.
        if (item.item_state.Contains("item_driver_u")) {
            ItemUse("item_driver");
            AudioController.Play("neji_mawasu");
            st03up.scr02_unfloor_neji.SetActive(false);
        } else  if(!st03up.scr02_unfloor_neji.activeSelf && st03up.scr02_unfloor_futa.activeSelf){
            AudioController.Play("kapa");
            st03up.scr02_unfloor_futa.SetActive(false);
            st03col.scr02_box_col.enabled = true;
            st03col.scr02_grass_col.enabled = true;
        } else {
            TextShow("ステージ03セリフ", 2, true);
        }
    }
    public void GetGrass() {
        st03up.scr02_unfloor_grass.SetActive(false);
        ItemGet("item_glass", false, true);
        UpscreenShow("item_glass", "upscreen", false);
        TextShow("アイテムゲット時St03", 6, true);
    }
    public void GetBox() {
		st03up.scr02_unfloor_box.SetActive(false);
        ItemGet("item_box", false, true);
        UpscreenShow("item_box", "upscreen", false);
		TextShow("アイテムゲット時St03", 0, true);
    }

    public void  WhiteBoardAction() {
		if (!himocut) OnUpCommon("UP_scr02_board2");
	}
	public void CutHimoZoom() {
		// Only item_cutter2_u cuts the string. item_cutter1_u and any other selection each get
		// their own line.
		if (item.item_state.Contains("item_cutter2_u")) {
			UpEventStop(true);
			st03up.scr02_himo.SetActive(false);
			st03up.scr02_himo_u.SetActive(false);
			AudioController.Play("cutter_kiru");
			StartCoroutine(WhiteBoardMoveAnim());
		} else if(item.item_state.Contains("item_cutter1_u")){
			TextShow("ステージ03セリフ", 6, true);
		} else {
			TextShow("ステージ03セリフ", 4, true);
		}
	}
	/// <summary>
	/// Sets endevent from 0 to 1 at once and disables the board collider. Over 3.5 seconds (0.5 +
	/// 0.5 + 2.5) it leaves the up screen, slides the board away, hides it and restores the action
	/// bar.
	/// </summary>
	IEnumerator WhiteBoardMoveAnim() {
		endevent += 1;
		st03col.scr02_white_board_col.enabled = false;
        yield return new WaitForSeconds(0.5f);
        UpscreenBack();
        yield return new WaitForSeconds(0.5f);
		st03tween.white_board_move.PlayForward();
		AudioController.Play("board");
        yield return new WaitForSeconds(2.5f);
        st03.whitebord_obj.SetActive(false);
		TextShow("ステージ03セリフ", 8, true);
        ui.tool.action.obj.SetActive(true);
    }
	/// <summary>
	/// BackBtnAction starts this coroutine, which runs up to its first wait at once, so endevent is
	/// already 3 when that call returns. The next back action then starts Clear_three.
	/// </summary>
	IEnumerator WhiteWindowMoveAnim() {
		endevent += 1;
		st03tween.window_move.PlayForward();
		AudioController.Play("window_open");
		yield return new WaitForSeconds(0.5f);
		TextShow("ステージ03セリフ", 10, true);
        ui.tool.action.obj.SetActive(true);
    }

    /// <summary>
    /// Locks events and starts Clear_three directly, without checking or changing endevent.
    /// </summary>
    public void ClearAction() {
		UpEventStop(true);
		StartCoroutine(Clear_three());
    }

	public void InputBoxShow() {
		TextClose();
		// Before the box code is solved, a tap opens UP_scr02_box2. After that, each tap toggles
		// the box lid.
		if (!boxinputclear) {
			OnUpCommon("UP_scr02_box2");
		} else {
			AudioController.Play("kapa");
			st03up.item_box_futa.SetActive(!st03up.item_box_futa.activeSelf);
		}
	}
	/// <summary>
	/// Marks the box as solved and backs out of its input screen, so later box taps reach the lid
	/// toggle.
	/// </summary>
	public void BoxInputClear() {
		boxinputclear = true;
		UpscreenBack();
	}
	public void BoxInputNg() {
		TextShow("共通セリフ", 4, true);
	}
    public void GetCutter() {
		st03up.item_cutter.SetActive(false);
		// Closes the up screen first, then trades item_box for item_cutter1 and shows it.
		UpscreenClose(true);
        ItemUse("item_box");
        ItemGet("item_cutter1", false, true);
        UpscreenShow("item_cutter1", "upscreen", false);
		TextShow("アイテムゲット時St03", 2, true);
    }
    public void GetCutter2() {
		// Disables cutter_col, swaps the cutter objects and trades item_cutter1 for item_cutter2,
		// which CutHimoZoom requires.
		st03col.cutter_col.enabled = false;
		st03up.cutter01.SetActive(false);
		st03up.cutter02.SetActive(true);
		ItemUse("item_cutter1");
		ItemGet("item_cutter2", false, true);
        AudioController.Play("cutter");
	}
	public void ShowTag() {
		// Tag and body flip together, so they stay opposite when they start opposite.
		// BackBtnAction puts them back to the body view.
		st03up.item_grass_tag.SetActive(!st03up.item_grass_tag.activeSelf);
		st03up.item_grass_body.SetActive(!st03up.item_grass_body.activeSelf);
    }
	IEnumerator Clear_three() {
		// Waits 0.8 seconds before StageClear.
		yield return new WaitForSeconds(0.8f);
        StartCoroutine(StageClear());
    }
}
