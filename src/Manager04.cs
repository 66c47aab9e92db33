/*
 * Runs stage 04 on top of GameManager. Scene objects call its public handlers, which give and use
 * items, toggle objects and colliders, and show up-screen panels and dialogue. Progress lives in
 * private counters and flags, and several steps only advance when BackBtnAction runs after a panel
 * is closed, so each handler must come before its back press. Timed reveals run as coroutines that
 * pause input with UpEventStop(true) and release it with UpEventStop(false). Unlocking the library
 * door followed by a back press plays the door tween and then StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager04 : GameManager
{
    [Header("St04変数")]


    [SerializeField] St04Obj st04;
    [SerializeField] St04UpObj st04up;
    [SerializeField] St04ColObj st04col;
    [SerializeField] St04TweenObj st04tween;


    /// <summary>
    /// Shown book page, cycling 0 to 5 in BookPager.
    /// </summary>
    int bookpageinteger;
    /// <summary>
    /// Next rod index for RodAction, stepping 1, 2, 3, 0, 1 and so on.
    /// </summary>
    int rodinterger;
    int nankinlockclear;
    /// <summary>
    /// 0 before OpenLibrary, 1 while waiting for the back press, 2 once the clearing sequence has
    /// started.
    /// </summary>
    int endcnt;
    /// <summary>
    /// Scoop step: 1 once the chain unlock starts, 3 once the page is opened, 5 once the final
    /// scoop item is given. BackBtnAction reacts only at 1 and 3.
    /// </summary>
    int scoopaction;
    /// <summary>
    /// Set to 1 by KmihikoukiAction. BackBtnAction at 1 hands over the plane and moves it to 2.
    /// </summary>
    int hikoukicnt;
    /// <summary>
    /// True after the first page flip, so BackBtnAction knows to reset the book to page 0.
    /// </summary>
    bool farstpager;
    bool fastrodtap;
    /// <summary>
    /// Set by InputLockerClear; switches LockerCrossAction from code entry to opening the door.
    /// </summary>
    bool lockerclear;
    /// <summary>
    /// True only while rods[3] is shown, which is the one rod position that reaches the paper
    /// plane.
    /// </summary>
    bool kamihikoukinitodoku;
    /// <summary>
    /// Blocks LibraryDoorKey once the clearing sequence has begun.
    /// </summary>
    bool lastorder;
    /// <summary>
    /// Makes the screen 2 dialogue play only on the first visit.
    /// </summary>
    bool fastcome;
    /// <summary>
    /// Set after the flower is dug, so the next flower tap picks up the key.
    /// </summary>
    bool lookkey;

    /// <summary>
    /// These nested serializable classes only group Inspector references.
    /// </summary>
    [System.Serializable]
    public class St04Obj
    {
        //ストーリーのオブジェクト
        public GameObject scr03_sotugyou_bunjyu;
        public GameObject scr02_kamihikouki;
    }

    [System.Serializable]
    public class St04UpObj
    {
        public GameObject scr03_meibo_note;
        public GameObject scr03_locker_door;
        public GameObject scr03_baketu_on_rod;
        public GameObject scr03_meibo_action;
        public GameObject scr03_scoopinbucet;
        public GameObject scr03_chain_lock;
        public GameObject scr03_paper_body;
        public GameObject scr03_scoop_paper2;
        public GameObject scr03_scoop_colse;
        public GameObject scr03_scoop_open;

        public GameObject scr01_flower_dig;
        public GameObject scr01_flower_on_key;

        public GameObject itemkamihikoki;
        public GameObject testaho;

        public GameObject scr02_liblary_key01;
        public GameObject scr02_liblary_key02;


        /// <summary>
        /// Needs at least seven entries: pages 0 to 5 plus index 6, the transition frame used by
        /// BookPagerAnim.
        /// </summary>
        public List<GameObject> bookpage;
        /// <summary>
        /// Needs at least four entries, since RodAction touches indices 0 to 3.
        /// </summary>
        public List<GameObject> rods;

    }

    [System.Serializable]
    public class St04ColObj
    {
        public Collider scr03_sotugyou_bunjyu_col;
        public Collider input_LockerCrossAction_col;
        public Collider scr01_scoop_action_col;
        public Collider scr02_kamihikouki_col;
        public Collider scr02_library_door_col;


    }

    [System.Serializable]
    public class St04TweenObj
    {
        public TweenAlpha doorobj;
    }

    protected override IEnumerator Start()
    {
        // The stage's own setup runs only after the base Start coroutine has finished.
        yield return StartCoroutine(base.Start());

        //UIオブジェクトを出す
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        //１フレーム待つ

        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm_main");
        UpscreenShow("Up_Text", "upscreen", false);

        //本文のテキストを出す
        TextShow("ステージ04開始", 0, true);

    }


   
    protected override void StageUpdate()
    {

    }


    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        // Empty strings stand in for null objects, so the names are always safe to read.
        string obj3dName = string.Empty;
        string obj2dName = string.Empty;


        //受け取ったオブジェクトがnullかどうか調べる
        if (obj3d != null)
        {
            //nullでないなら受け取ったオブジェクト名をobj3dNameに受け取る
            obj3dName = obj3d.name;

        }

        if (obj2d != null)
        {
            //nullでないなら受け取ったオブジェクト名をobj2dNameに受け取る
            obj2dName = obj2d.name;
            Debug.Log(obj2dName);
        }

    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        //指定したシーンに行ったら会話を出す
        if(screen_num == 2)
        {
            // fastcome keeps the line from repeating on later visits to screen 2.
            if(!fastcome)
            {
                fastcome = true;
                UpscreenShow("Up_Text", "upscreen", false);
                //本文その１
                TextShow("ステージ04セリフ", 0, true);
            }
        }
    }


    //BackBtnを押した時の処理
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // endcnt reaches 1 in OpenLibrary, so the first back press after the door unlocks starts
        // the ending. Raising it to 2 keeps this from running twice.
        if (endcnt == 1)
        {
            endcnt += 1;
            lastorder = true;
            UpEventStop(true);

            st04tween.doorobj.PlayForward();
            AudioController.Play("classroom_door");
            StartCoroutine(Clear_four());
        }


        // Closing the book returns it to page 0, and the next BookPager call starts again from the
        // first-flip path.
        if (farstpager)
        {
            st04up.bookpage[0].SetActive(true);
            st04up.bookpage[1].SetActive(false);
            st04up.bookpage[2].SetActive(false);
            st04up.bookpage[3].SetActive(false);
            st04up.bookpage[4].SetActive(false);
            st04up.bookpage[5].SetActive(false);
            farstpager = false;
            bookpageinteger = 0;
        }


        // Trace: UnLockChainAnim sets 1. This branch makes it 2, and UnLockChainAnimnext adds 1
        // before its first yield, giving 3. The next back press makes it 4, and GetScoopend makes
        // it 5. Because of else-if, only one step runs per press.
        if (scoopaction == 1)
        {
            scoopaction += 1;
            ui.tool.action.obj.SetActive(false);
            //最初のたたみかけるスクープの蘭
            StartCoroutine(UnLockChainAnimnext());
            //シャベル()のオブジェクトを出す。
            UpscreenShow("item_scoop_paper", "upscreen", false);
        }
        else if (scoopaction == 3)
        {
            scoopaction += 1;
            ui.tool.action.obj.SetActive(false);

            //シャベル()のオブジェクトを出す。
            UpscreenShow("item_scoop_paper", "upscreen", false);
            GetScoopend();
        }


        // Hands over the plane only after KmihikoukiAction has armed hikoukicnt; the rod item is
        // consumed here.
        if (hikoukicnt == 1)
        {
            hikoukicnt += 1;
            st04col.scr02_kamihikouki_col.enabled = false;
            st04.scr02_kamihikouki.SetActive(false);
            ItemUse("item_rod1");
            ItemGet("item_kamihi", false, true);
            UpscreenShow("item_kamihi", "upscreen", false);
        }
        //ロッカー返すときに、行われる処理
        if (!up_screen.isUp)
        {
            // When no up-screen is showing, an open locker door is hidden again and its collider
            // restored, so the locker can be reopened.
            if (st04up.scr03_locker_door != null)
            {
                st04up.scr03_locker_door.SetActive(false);
                st04col.input_LockerCrossAction_col.enabled = true;
            }
        }
    }

    //お花をブッタタク事
    public void ScoopActionFlower()
    {
        // Digging needs the final scoop item; it shows the dig, consumes the item and starts the
        // timed reveal.
        if (item.item_state.Contains("item_scoop_paper3_u"))
        {
            UpEventStop(true);
            st04up.scr01_flower_dig.SetActive(true);
            AudioController.Play("shovel_dig");
            ItemUse("item_scoop_paper3");

            StartCoroutine(ScoopAnimowne());

        }
        else if (lookkey)
        {
            // Second tap after digging: the key is taken and the flower collider is turned off, so
            // this branch runs once.
            lookkey = false;
            st04up.scr01_flower_on_key.SetActive(false);
            ItemGet("item_key_library", false, true);
            UpscreenShow("item_key_library", "upscreen", false);
            st04col.scr01_scoop_action_col.enabled = false;
            TextShow("アイテムゲット時St04", 12, true);
        }
    }

    private IEnumerator ScoopAnimowne()
    {
        // Input stays paused through the 1.5 s dig before the key becomes available.
        yield return new WaitForSeconds(1.5f);

        TextShow("ステージ04セリフ", 15, true);
        lookkey = true;
        UpEventStop(false);
    }





    //紙飛行機を押した時
    public void KmihikoukiAction()
    {
        // The plane is reachable only when the rod cycle ends on rods[3] and the rod item is in
        // the item state. Otherwise a common line is shown.
        if (kamihikoukinitodoku == true && item.item_state.Contains("item_rod1_u"))
        {
            hikoukicnt += 1;
            UpscreenShow("Up_Text", "upscreen", false);
            //本文
            TextShow("ステージ04セリフ", 19, true);
        }
        else
        {
            UpscreenShow("Up_Text", "upscreen", false);
            //本文
            TextShow("共通セリフ", 21, true);
        }
    }





    //図書館に行くためのドアを押した
    public void LibraryDoorKey()
    {
        if(!lastorder)
        {
            // Without the library key, only a common line is shown and the door stays tappable.
            if (item.item_state.Contains("item_key_library_u"))
            {
                st04col.scr02_library_door_col.enabled = false;
                //アイテムを使うための関数
                ItemUse("item_key_library");
                UpEventStop(true);
                StartCoroutine(OpenLibrary());
            }
            else
            {
                TextShow("共通セリフ", 6, true);
            }
        }
       
    }

    private IEnumerator OpenLibrary()
    {
        
        // endcnt is raised before the first wait, so a back press during the animation can already
        // start the ending.
        endcnt += 1;
        yield return new WaitForSeconds(0.5f);
        st04up.scr02_liblary_key01.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        st04up.scr02_liblary_key01.SetActive(false);
        st04up.scr02_liblary_key02.SetActive(true);
        AudioController.Play("open_lock");
        UpEventStop(false);
        ui.tool.top.obj.SetActive(false);
        TextShow("共通セリフ", 2, true);
    }

    //卒業文集を押したとき
    public void GetSotugyou()
    {
        // The collider and object are both turned off, so the anthology can be collected only
        // once.
        st04col.scr03_sotugyou_bunjyu_col.enabled = false;
        st04.scr03_sotugyou_bunjyu.SetActive(false);
        ItemGet("item_bunsyu", false, true);
        UpscreenShow("item_bunsyu", "upscreen", false);
        TextShow("アイテムゲット時St04", 2, true);
    }

    //名簿ノートをきゅ推したとき
    public void GetMeibo()
    {
        st04up.scr03_meibo_note.SetActive(false);
        ItemGet("item_meibo", false, true);
        UpscreenShow("item_meibo", "upscreen", false);
        TextShow("アイテムゲット時St04", 14, true);
    }

    //防災頭巾をゲットしたから、これをセットされてもロッカー開かないよの処理を起動す
    public void LockerCrossAction()
    {
        if(!lockerclear)
        {
            //数字を合わせる処理
            OnUpCommon("UP_scr03_locker_input");
        }
        else
        {
            // After the code is solved, a tap plays the door sound and shows the open door.
            // BackBtnAction closes it again.
            AudioController.Play("locker_open");
            st04up.scr03_locker_door.SetActive(true);
            st04col.input_LockerCrossAction_col.enabled = false;
            //ドアを開きたまえ
        }
        
        
        
    }


    //ロッカーの鍵をゲットイベント
    public void InputLockerClear()
    {
        // Sets the flag before closing the code panel, so the next locker tap opens the door
        // directly.
        lockerclear = true;
        UpscreenBack();
        OnCommonSerif(2);
    }

    //ロッドを一緒にぶち込んでほじった時
    public void GetRod()
    {
        st04up.scr03_baketu_on_rod.SetActive(false);
        ItemGet("item_rod1", false, true);
        UpscreenShow("item_rod1", "upscreen", false);
        TextShow("アイテムゲット時St04", 0, true);
    }

    //スコップを一緒にぶち込んでほじった時
    public void GetScoop()
    {

        st04up.scr03_scoopinbucet.SetActive(false);
        ItemGet("item_scoop_paper", false, true);
        UpscreenShow("item_scoop_paper", "upscreen", false);
        TextShow("アイテムゲット時St04", 6, true);
    }

    //南京錠を空ける処理
    public void InputBucketClear()
    {
        // Closes the lock panel and pauses input for the multi-step chain animation.
        nankinlockclear += 1;
        UpscreenBack();
        UpEventStop(true);
        StartCoroutine(UnLockChainAnim());

    }

    private IEnumerator UnLockChainAnim()
    {
        // This runs before the first yield, so scoopaction is already 1 when the coroutine starts.
        scoopaction += 1;
        yield return new WaitForSeconds(1.5f);
        st04up.scr03_chain_lock.SetActive(false);

        yield return new WaitForSeconds(1f);
        st04up.scr03_paper_body.SetActive(false);
        AudioController.Play("open_paper");
        st04up.scr03_scoop_paper2.SetActive(true);
        yield return new WaitForSeconds(1f);
        st04up.scr03_scoop_paper2.SetActive(false);
        st04up.scr03_scoop_colse.SetActive(true);

        yield return new WaitForSeconds(1f);
        TextShow("ステージ04セリフ", 11, true);
        // Re-enabling the action tool lets the player move on, and the next back press advances
        // the scoop step.
        ui.tool.action.obj.SetActive(true);

    }

    //ページをおもいきり叩いたとき、つまりは開けたとき
    private IEnumerator UnLockChainAnimnext()
    {
        // This increment and the page swap run at once inside BackBtnAction, before any wait.
        scoopaction += 1;
        UpEventStop(true);
        st04up.scr03_scoop_colse.SetActive(false);
        st04up.scr03_scoop_open.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TextShow("ステージ04セリフ", 13, true);
        ui.tool.action.obj.SetActive(true);

    }

    public void GetScoopend()
    {
        // Reached from BackBtnAction at step 3, so it leaves scoopaction at 5 and swaps the first
        // scoop item for the final one.
        scoopaction += 1;
        UpEventStop(false);
        UpscreenClose(true);
        UpscreenShow("item_scoop_paper3", "upscreen", false);
        ItemUse("item_scoop_paper");
        ItemGet("item_scoop_paper3", false, true);
        TextShow("アイテムゲット時St04", 10, true);

    }





    //ロッド１、２、３示すためだけの処理
    public void RodAction()
    {
        AudioController.Play("rod");
        // All four rods are hidden first, so only the selected one is visible.
        st04up.rods[0].SetActive(false);
        st04up.rods[1].SetActive(false);
        st04up.rods[2].SetActive(false);
        st04up.rods[3].SetActive(false);

        //最初なら入れるよ
        if (!fastrodtap)
            {
                fastrodtap = true;
                rodinterger = 1;
            }
        //ここいる
        st04up.rods[rodinterger].SetActive(true);

        // Trace: first tap shows rods[1] and sets 2, then rods[2] and 3, then rods[3], which sets
        // 0 and arms the plane. The next tap shows rods[0] and disarms it.
        if (rodinterger == 3)
        {
            rodinterger = 0;
            kamihikoukinitodoku = true;
        }
        else
        {
            rodinterger += 1;
            kamihikoukinitodoku = false;
        }
    }


    //page３をめくる事
    public void BookPager()
    {
        
        // Wraps 5 back to 0, so six pages repeat in order.
        if (bookpageinteger == 5)
        {
            bookpageinteger = 0;
        }
        else
        {
            bookpageinteger += 1;
        }

        StartCoroutine(BookPagerAnim(bookpageinteger));
    }

    /// <summary>
    /// Hides every page, shows frame 6 for 0.3 s as a transition, then shows page i.
    /// </summary>
    private IEnumerator BookPagerAnim(int i)
    {
        AudioController.Play("page");
        st04up.bookpage[0].SetActive(false);
        st04up.bookpage[1].SetActive(false);
        st04up.bookpage[2].SetActive(false);
        st04up.bookpage[3].SetActive(false);
        st04up.bookpage[4].SetActive(false);
        st04up.bookpage[5].SetActive(false);

        //最初なら入れるよ
        if (!farstpager)
        {
            farstpager = true;
            bookpageinteger = 1;
        }
        //ここいる
        st04up.bookpage[6].SetActive(true);
        yield return new WaitForSeconds(0.3f);
        st04up.bookpage[6].SetActive(false);
        st04up.bookpage[i].SetActive(true);
    }

    //レーダーチャート用の関数
    public void MeiboTauchAction()
    {
        // Each tap flips the roster overlay between shown and hidden.
        if (st04up.scr03_meibo_action.activeSelf)
        {
            st04up.scr03_meibo_action.SetActive(false);
        }
        else
        {
            st04up.scr03_meibo_action.SetActive(true);
        }

    }











    public void ChangeActionKamiHikoki()
    {
        // Closes the current panel and then swaps the plane item for the paper item.
        UpscreenClose(true);
        ItemUse("item_kamihi");
        ItemGet("item_55_paper", false, true);
        UpscreenShow("item_55_paper", "upscreen", false);
        TextShow("ステージ04セリフ", 9, true);
    }







    private IEnumerator Clear_four()
    {
        // The 1.8 s delay lets the door tween and sound play before StageClear starts.
        yield return new WaitForSeconds(1.8f);

        StartCoroutine(StageClear());
    }

}
