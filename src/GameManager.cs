using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every stage manager: the ui tools, the up-screens (zooms, item close-ups and the Up_Text
/// backdrop, kept as a stack of names), the items held, the dialogue text and the stage clear.
/// </summary>
public class GameManager : MonoBehaviour {
	[Header("共通変数")]
	public UiObj ui;
	public ScreenObj screen;
	public TextObj textwindow;
	public ItemObj item = new ItemObj();
	public UpScreenObj up_screen = new UpScreenObj();

	[System.Serializable] public class UiObj {
		public ToolObj tool;
	}
	[System.Serializable] public class ToolObj {
		//action.obj は戻るボタン
		public ToolBtn action;
		public MoveBtn move;
		public ToolBtn top;
	}
	[System.Serializable] public class ToolBtn {
		public GameObject obj;
	}
	[System.Serializable] public class MoveBtn {
		public GameObject obj;
		public GameObject btn_left;
		public GameObject btn_center;
		public GameObject btn_damy_left;
		public GameObject btn_damy_center;
	}
	[System.Serializable] public class ScreenObj {
		public GameObject blocker;
		public int now_screen;
	}
	[System.Serializable] public class TextObj {
		public GameObject obj;
		public UILabel label;
	}
	[System.Serializable] public class ItemObj {
		/// <summary>
		/// The items held. The selected one is stored as its name + "_u".
		/// </summary>
		public List<string> item_state = new List<string>();
	}
	[System.Serializable] public class UpScreenObj {
		public bool eventstop;
		public List<string> up_list = new List<string>();
		public bool isUp => up_list.Count > 0;
		public string now_up => isUp ? up_list[up_list.Count - 1] : "";
	}

	/// <summary>
	/// One row of Resources/serif.csv.
	/// </summary>
	class SerifRow {
		public string sheet;
		public int index;
		public SelectCharacter speaker;
		public string text;
	}
	List<SerifRow> serifs = new List<SerifRow>();

	protected virtual IEnumerator Start() {
		// Each manager shows the tools it uses after this.
		ui.tool.action.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ui.tool.top.obj.SetActive(false);
		screen.blocker.SetActive(false);
		up_screen.eventstop = false;
		UpscreenClose(false);
		TextClose();

		string[] lines = Resources.Load<TextAsset>("serif").text.Split('\n');
		for (int i = 1; i < lines.Length; i++) {
			string[] cols = lines[i].TrimEnd('\r').Split(new[] { ',' }, 4);
			if (cols.Length < 4) continue;
			serifs.Add(new SerifRow { sheet = cols[0], index = int.Parse(cols[1]), speaker = (SelectCharacter)int.Parse(cols[2]), text = cols[3] });
		}
		yield return null;
	}

	void Update() {
		StageUpdate();
	}

	protected virtual void StageUpdate() {
	}

	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null) {
	}

	//移動ボタンで画面 screen_num に着いた時
	public virtual void LocationEvent(int screen_num) {
		screen.now_screen = screen_num;
	}

	//戻るボタン
	public virtual void BackBtnAction() {
		TextClose();
		UpscreenBack();
	}

	/// <summary>
	/// Opens upname on top. layer and fade only tell a renderer how to draw it.
	/// </summary>
	public void UpscreenShow(string upname, string layer, bool fade = false) {
		up_screen.up_list.Add(upname);
	}

	//ズームのコライダーから呼ばれる
	public void OnUpCommon(string upname) {
		UpscreenShow(upname, "upscreen");
	}

	/// <summary>
	/// Closes the top up-screen without running BackBtnAction.
	/// </summary>
	public void UpscreenBack() {
		if (up_screen.up_list.Count > 0) {
			up_screen.up_list.RemoveAt(up_screen.up_list.Count - 1);
		}
	}

	public void UpscreenClose(bool fade) {
		up_screen.up_list.Clear();
	}

	public void ItemGet(string itemname, bool select = false, bool fade = true) {
		item.item_state.Add(itemname);
		if (select) ItemSelect(itemname);
	}

	public void ItemUse(string itemname) {
		item.item_state.Remove(itemname);
		item.item_state.Remove(itemname + "_u");
	}

	/// <summary>
	/// The item bar's tap: itemname becomes the selected item and any other is put back.
	/// </summary>
	public void ItemSelect(string itemname) {
		for (int i = 0; i < item.item_state.Count; i++) {
			if (item.item_state[i].EndsWith("_u")) {
				item.item_state[i] = item.item_state[i].Substring(0, item.item_state[i].Length - 2);
			}
		}
		int index = item.item_state.IndexOf(itemname);
		if (index >= 0) item.item_state[index] = itemname + "_u";
	}

	/// <summary>
	/// Shows the rows of sheet from index up to the row whose speaker is SelectCharacter.End.
	/// </summary>
	public void TextShow(string sheet, int index = 0, bool fade = true) {
		List<string> lines = new List<string>();
		for (int i = index; ; i++) {
			SerifRow row = serifs.Find(r => r.sheet == sheet && r.index == i);
			if (row == null || row.speaker == SelectCharacter.End) break;
			lines.Add(row.text);
		}
		textwindow.label.text = string.Join("\n", lines);
		textwindow.obj.SetActive(true);
	}

	public void TextClose() {
		textwindow.obj.SetActive(false);
	}

	public void OnCommonSerif(int num) {
		TextShow("共通セリフ", num, true);
	}

	/// <summary>
	/// true stops taps on the stage and its zooms while an animation plays and hides the Back
	/// button; a manager shows it again where Back moves the animation on. false undoes both.
	/// </summary>
	public void UpEventStop(bool stop) {
		up_screen.eventstop = stop;
		ui.tool.action.obj.SetActive(!stop);
	}

	/// <summary>
	/// Input stops and the clear screen is shown over everything.
	/// </summary>
	public IEnumerator StageClear() {
		UpEventStop(true);
		TextClose();
		UpscreenClose(true);
		UpscreenShow("Up_StageClear", "upscreen");
		yield break;
	}
}
