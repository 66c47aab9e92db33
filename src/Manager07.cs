/*
 * Drives stage 7 on top of GameManager. It sets up the tool bar and opening text, reacts to screen
 * changes and the back button, and exposes handlers that scene objects call for each puzzle step.
 * Most progress is kept in counters and flags that one handler sets and a later BackBtnAction
 * consumes. Closing an up screen therefore triggers the next beat: reopening the kibako view,
 * closing the tourou door view, playing the jyomae sequence or handing over item_book_sci1. The
 * nested serializable classes group the scene references these handlers toggle. The stage ends
 * through Clear_seven, which stops the music and starts StageClear.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class Manager07 : GameManager {
    [Header("St07変数")]
    [SerializeField] St07Obj st07;
    [SerializeField] St07UpObj st07up;
    [SerializeField] St07ColObj st07col;
    [SerializeField] St07TweenObj st07tween;

    /// <summary>
    /// Which of the six close-ups (1 to 6) ActionUpKibako opened; 0 means none. BackBtnAction hides
    /// that close-up and resets this to 0.
    /// </summary>
    int kibakoup;

    /// <summary>
    /// 0 before OpenTourouDoor, 1 once the door is open, 2 just after GetHanabira. BackBtnAction
    /// steps it down.
    /// </summary>
    int touroucnt;

    /// <summary>
    /// Raised to 1 by JoumaeInputClear. The next back press moves it to 2, and JomaeAnim adds 1
    /// before its first wait.
    /// </summary>
    int endcnt;

    /// <summary>
    /// Set to 1 by UiButtonInputOk. The next back press raises it to 2 and hands over the book, so
    /// that happens once.
    /// </summary>
    int tanoshikagakucnt;


    /// <summary>
    /// Becomes true on screen 6 and never goes back to false. After that, LocationEvent stops
    /// managing the dummy left arrow.
    /// </summary>
    bool fastmove;
    bool tourouinputclear;
    bool stend;

    /// <summary>
    /// First-look flag so the kanban line of text shows only once.
    /// </summary>
    bool fasterkanban;

    /// <summary>
    /// Set by UiButtonInput so the input UI opens on the back press that closes its text.
    /// </summary>
    bool uistarter;
    /// <summary>
    /// First-opening flag for the extra text in OpenKibako.
    /// </summary>
    bool fastkibako;

    /// <summary>
    /// Waits for the base Start coroutine to finish before touching the tool bar. The real left
    /// arrow is hidden and a dummy is shown in its place until LocationEvent removes it.
    /// </summary>
    protected override IEnumerator Start() {
        yield return StartCoroutine(base.Start());

        //舞台のボタン表示
        ui.tool.action.obj.SetActive(true);
        //移動のボタン表示
        ui.tool.move.obj.SetActive(true);
        //矢印左ボタンを表示しない
        ui.tool.move.btn_left.SetActive(false);
        ui.tool.move.btn_damy_left.SetActive(true);
        //トップボタン表示
        ui.tool.top.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        //ステージのBGMを鳴らす
        AudioController.PlayMusic("bgm_main");

        //最初のテキスト
        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ07開始");
    }
    protected override void StageUpdate() {
    }
    /// <summary>
    /// Passes the touched objects to the base handler. Their names are read, defaulting to empty
    /// strings when an object is null.
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);
        string obj3dnam = String.Empty;
        string obj2dnam = String.Empty;

        if (obj3d != null) obj3dnam = obj3d.name;
        if (obj2d != null) obj2dnam = obj2d.name;
    }

    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);

        // Reaching screen 6 switches the dummy left arrow off for good.
        if(screen_num == 6) {
            fastmove = true;
            if (ui.tool.move.btn_damy_left.activeSelf) {
                fastmove = true;
                ui.tool.move.btn_damy_left.SetActive(false);
            }
            
        }

        // Until then, screen 1 shows the dummy instead of the real left arrow, and every other
        // screen hides the dummy.
        if (!fastmove) {
            if (screen_num == 1) {
                ui.tool.move.btn_left.SetActive(false);
                ui.tool.move.btn_damy_left.SetActive(true);
            }
            else {
                ui.tool.move.btn_damy_left.SetActive(false);
            }
        }
    }

    public override void BackBtnAction() {
        base.BackBtnAction();

        // Closing a close-up reopens the box view with its parts collider and hides the close-up
        // that kibakoup names. For example, kibakoup 3 hides scr07_bg8_up_wood_na.
        if (kibakoup > 0) {
            UpscreenShow("UP_st7_kibako_box", "upscreen");
            st07up.scr07_kibako_body.SetActive(true);
            st07col.kibako_parts_col.SetActive(true);

            switch (kibakoup) {
                case 1:
                    st07up.scr07_bg8_up_wood_bi.SetActive(false);
                    break;
                case 2:
                    st07up.scr07_bg8_up_wood_ha.SetActive(false);
                    break;
                case 3:
                    st07up.scr07_bg8_up_wood_na.SetActive(false);
                    break;
                case 4:
                    st07up.scr07_bg8_up_wood_ra.SetActive(false);
                    break;
                case 5:
                    st07up.scr07_bg8_up_wood_yu.SetActive(false);
                    break;
                case 6:
                    st07up.scr07_bg8_up_wood_zo.SetActive(false);
                    break;
            }

            kibakoup = 0;
        }


        

        // A value of 1 closes the door view, while 2 only drops to 1. So after GetHanabira the
        // first back press (leaving the item view) keeps the door open and the second closes it.
        if (touroucnt == 1) {
            st07up.scr06_tourou_zoom_open.SetActive(false);
            st07up.scr06_tourou_zoom_close.SetActive(true);
        }
        else if(touroucnt == 2) {
            touroucnt--;
        }
        

        // endcnt 1 starts the jyomae sequence. JomaeAnim adds 1 more before its first wait, so
        // endcnt reaches 3 within this call.
        if(endcnt == 1) {
            endcnt++;

            UpscreenShow("UP_st7_jyomae1_back", "upscreen");
            UpEventStop(true);
            StartCoroutine(JomaeAnim());
        }
        else if (endcnt == 2) {
            endcnt++;
            UpEventStop(true);
            StartCoroutine(Clear_seven());
        }
        // With no up screen left open, the box lid is put back and the parts collider disabled.
        // The null check skips this when no lid is assigned.
        if (!up_screen.isUp) {
            if(st07up.scr07_kibako_futa != null) { 
                st07up.scr07_kibako_futa.SetActive(true);
                st07col.kibako_parts_col.SetActive(false);
            }
        }

        // Consumes the flag from UiButtonInput. It shows the input button UI with the blocker and
        // hides the move and top tools until UiButtonInputOk or UiButtonInputNg restores them.
        if (uistarter) {
            uistarter = false;
            st07.ui_input07_button.SetActive(true);
            screen.blocker.SetActive(true);
            ui.tool.move.obj.SetActive(false);
            ui.tool.top.obj.SetActive(false);

        }

        // Moving the counter past 1 makes the book handover run only once.
        if(tanoshikagakucnt == 1) {
            tanoshikagakucnt++;
            GetTanoshiKgaku();
        }
    }

    /// <summary>
    /// Shows text first; the input UI itself opens on the back press that closes this text.
    /// </summary>
    public void UiButtonInput() {
        uistarter = true;
        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ07セリフ", 2);
    }

    //ボタン押しボタンが押せたとき
    public void UiButtonInputOk() {
        // Counts the success so the next back press calls GetTanoshiKgaku.
        tanoshikagakucnt++;

        st07.ui_input07_button.SetActive(false);
        screen.blocker.SetActive(false);

        ui.tool.move.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);

        //ボタン押しのアクションを無効化
        st07col.scr04_ui_input_01.enabled = false;
        st07col.scr04_ui_input_02.enabled = false;
        st07col.scr04_ui_input_03.enabled = false;

        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ07セリフ", 4);
    }

    //ボタン押しボタンが押せなかったとき
    public void UiButtonInputNg() {
        st07.ui_input07_button.SetActive(false);
        screen.blocker.SetActive(false);

        ui.tool.move.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ07セリフ", 8);
    }

    //大人の理科の本を見る
    public void GetTanoshiKgaku() {
        // Uses up item_li_card in exchange for item_book_sci1 and shows the new item.
        ItemUse("item_li_card");
        ItemGet("item_book_sci1");
        UpscreenShow("item_book_sci1", "upscreen");
        TextShow("アイテムゲット時St07");
    }

    //墓のアクション
    public void ActionTourou() {
        // After TourouInputClezr, the base view opens instead of the input puzzle.
        if (tourouinputclear) {
            OnUpCommon("UP_up_tourou_base");
        }
        else {
            OnUpCommon("UP_st7_up_tourou_input");
        }
    }

    //墓の表示を切り替える
    public void OpenTourouDoor() {
        // Only the first opening moves touroucnt from 0 to 1; reopening later leaves it unchanged.
        if(touroucnt == 0) {
            touroucnt++;
        }
        AudioController.Play("kapa");
        st07up.scr06_tourou_zoom_open.SetActive(true);
        st07up.scr06_tourou_zoom_close.SetActive(false);
    }

    //墓から桜の花びらを入手
    public void GetHanabira() {
        // Takes touroucnt from 1 to 2, so BackBtnAction keeps the door view open for one more back
        // press.
        touroucnt++;
        ItemGet("item_sakura_parts");
        UpscreenShow("item_sakura_parts", "upscreen");
        st07up.scr06_hanabira_kata.SetActive(false);
        TextShow("アイテムゲット時St07", 2);
    }

    /// <summary>
    /// Called when the tourou input is solved. From then on, ActionTourou opens UP_up_tourou_base.
    /// </summary>
    public void TourouInputClezr() {
        tourouinputclear = true;
        UpscreenBack();
        TextShow("共通セリフ", 2);
    }

    /// <summary>
    /// The first look adds a line of text; UP_st7_up_kanban1 opens every time.
    /// </summary>
    public void FastKanbanLook() {
        if (!fasterkanban) {
            fasterkanban = true;
            TextShow("ステージ07セリフ");
        }

        OnUpCommon("UP_st7_up_kanban1");
    }
    //図書館のカードを入手
    public void GetTosyoCard() {
        st07up.scr07_tosyocard.SetActive(false);
        ItemGet("item_li_card");
        UpscreenShow("item_li_card", "upscreen");
        TextShow("アイテムゲット時St07", 4);
    }

    /// <summary>
    /// Removes the lid and enables the parts collider so the close-ups can be picked. The extra
    /// text shows on the first opening only.
    /// </summary>
    public void OpenKibako() {
        st07up.scr07_kibako_futa.SetActive(false);
        st07col.kibako_parts_col.SetActive(true);
        AudioController.Play("put");
        if (!fastkibako) {
            fastkibako = true;
            TextShow("ステージ07セリフ", 12);
        }
    }

    /// <summary>
    /// num 1 to 6 selects a close-up and is stored for BackBtnAction. Any other value still hides
    /// the box body and parts collider but shows nothing.
    /// </summary>
    public void ActionUpKibako(int num) {
        kibakoup = num;

        TextClose();

        st07up.scr07_kibako_body.SetActive(false);
        st07col.kibako_parts_col.SetActive(false);
        switch (num) {
            case 1:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_bi.SetActive(true);
                break;
            case 2:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_ha.SetActive(true);
                break;
            case 3:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_na.SetActive(true);
                break;
            case 4:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_ra.SetActive(true);
                break;
            case 5:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_yu.SetActive(true);
                break;
            case 6:
                AudioController.Play("select");
                st07up.scr07_bg8_up_wood_zo.SetActive(true);
                break;
            default:
                break;

        }
    }

    public void TanoshiKagakubook() {
        AudioController.Play("page");
        OnUpCommon("item_book_sci2");
    }

    public void HanabiraSet() {

        // Needs item_sakura_parts_u in item.item_state. On success the petal objects are hidden,
        // and the single action collider is swapped for the five jyomae input colliders.
        if (item.item_state.Contains("item_sakura_parts_u")) {
            ItemUse("item_sakura_parts");

            AudioController.Play("put");

            st07.hanabiraobj.SetActive(false);
            st07up.scr07_hanabira_mae.SetActive(false);
            st07up.scr07_hanabira.SetActive(false);
            st07up.scr07_hanabira_zoom.SetActive(false);

            st07col.scr07_jyomae_action_col.enabled = false;
            st07col.scr07_jyomae_01_col.enabled = true;
            st07col.scr07_jyomae_02_col.enabled = true;
            st07col.scr07_jyomae_03_col.enabled = true;
            st07col.scr07_jyomae_04_col.enabled = true;
            st07col.scr07_jyomae_05_col.enabled = true;
        }
        else {
            TextShow("ステージ07セリフ", 14);
        }
    }

    /// <summary>
    /// Marks the ending. endcnt starts the jyomae sequence on the next back press, and stend lets
    /// JinjyaDoorAction clear directly.
    /// </summary>
    public void JoumaeInputClear() {
        endcnt++;
        stend = true;

        UpscreenBack();
        UpEventStop(true);
        TextShow("共通セリフ", 2);
        ui.tool.action.obj.SetActive(true);
    }

  /// <summary>
  /// Runs in steps about a second apart: hide the lock objects with a sound, close the up screen,
  /// play both door alpha tweens forward, then start Clear_seven half a second later.
  /// </summary>
  IEnumerator JomaeAnim() {
        endcnt++;
        yield return new WaitForSeconds(1f);
        st07.jyomaeobj.SetActive(false);
        st07up.scr07_jyomae_lock.SetActive(false);
        st07up.scr07_jyomae_lock_zoom.SetActive(false);
        AudioController.Play("jyoumae");

        yield return new WaitForSeconds(1f);
        UpscreenBack();
        UpEventStop(true);
        yield return new WaitForSeconds(1f);
        //ドアアニメを再生
        st07tween.lastdoorjin.PlayForward();
        st07tween.lastkanagu.PlayForward();
        AudioController.Play("jinjya_tobira");
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(Clear_seven());
    }

    /// <summary>
    /// Before JoumaeInputClear, the door only opens the jyomae back view.
    /// </summary>
    public void JinjyaDoorAction() {
        if (stend) {
            UpEventStop(true);
            StartCoroutine(Clear_seven());
        }
        else {
            OnUpCommon("UP_st7_jyomae1_back");
        }
    }

    /// <summary>
    /// Waits 0.8 s, passes 1 s to StopMusic, then starts StageClear.
    /// </summary>
    IEnumerator Clear_seven() {

        yield return new WaitForSeconds(0.8f);

        AudioController.StopMusic(1f);


        StartCoroutine(StageClear());
    }

    /// <summary>
    /// Inspector-assigned scene objects that the handlers switch on and off.
    /// </summary>
    [System.Serializable]
    public class St07Obj {

        public GameObject ui_input07_button;
        public GameObject hanabiraobj;
        public GameObject jyomaeobj;


    }
    [System.Serializable]
    public class St07UpObj {
        public GameObject scr07_tosyocard;
        
        public GameObject scr07_kibako_futa;
        public GameObject scr07_kibako_body;

        public GameObject scr07_bg8_up_wood_bi;
        public GameObject scr07_bg8_up_wood_ha;
        public GameObject scr07_bg8_up_wood_na;
        public GameObject scr07_bg8_up_wood_ra;
        public GameObject scr07_bg8_up_wood_yu;
        public GameObject scr07_bg8_up_wood_zo;

        public GameObject scr06_tourou_zoom;
        public GameObject scr06_tourou_zoom_open;
        public GameObject scr06_tourou_zoom_close;
        public GameObject scr06_hanabira_kata;

        public GameObject scr07_hanabira_mae;
        public GameObject scr07_hanabira;
        public GameObject scr07_hanabira_zoom;

        public GameObject scr07_jyomae_lock_zoom;
        public GameObject scr07_jyomae_lock;
        public GameObject last_door;
    }
    /// <summary>
    /// Colliders enabled or disabled to allow or block taps. kibako_parts_col is a GameObject, so
    /// the whole set is switched at once.
    /// </summary>
    [System.Serializable]
    public class St07ColObj {

        public Collider scr04_ui_input_01;
        public Collider scr04_ui_input_02;
        public Collider scr04_ui_input_03;
        public Collider scr07_jyomae_01_col;
        public Collider scr07_jyomae_02_col;
        public Collider scr07_jyomae_03_col;
        public Collider scr07_jyomae_04_col;
        public Collider scr07_jyomae_05_col;
        public Collider scr07_jyomae_action_col;

        public GameObject kibako_parts_col;

    }

    /// <summary>
    /// Alpha tweens for the final door, played forward by JomaeAnim.
    /// </summary>
    [System.Serializable]
    public class St07TweenObj {
        public TweenAlpha lastdoorjin;
        public TweenAlpha lastkanagu;
    }
}
