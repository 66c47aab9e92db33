/*
 * Plays stages 02, 03, 04 and 07 from Build to STAGE CLEAR through Stage commands, and opens the
 * dial locks of 05 and 08 from their zooms. The checks are on reported lines, items and
 * up-screens.
 */
using System.Linq;
using Xunit;
using static Play;

public class PlaythroughTests {
	[Fact]
	public void Stage02() {
		Stage s = Stage.Build("02");
		// The first Report after Build holds what the start frames did, here the opening text.
		Assert.Contains("text: ステージ02が始まった。", s.Report());
		Run(s, "back", "tap GetScr01Duster");
		// A picked-up item opens as its own close-up.
		Assert.Equal("item_zoukin1", s.mana.up_screen.now_up);
		Run(s, "back", "select item_zoukin1", "tap WaterTapAction", "wait 1");
		// The wait lets the first tap's animation end before the second tap.
		Assert.Contains("text: 洗ったぞうきんを手に入れた。", Run(s, "tap WaterTapAction"));
		Assert.Equal(new[] { "item_zoukin2" }, s.mana.item.item_state);
		Run(s, "back", "select item_zoukin2", "tap WallCleaner", "wait 1", "tap OnUpCommon UP_scr01_nankin", "tap NankinjyoClean");
		// No item is left after the cleaning steps.
		Assert.Empty(s.mana.item.item_state);
		// This line appears only after a further second.
		Assert.Contains("text: 南京錠の掃除に成功して開け方に気付いた。", Run(s, "wait 1"));
		Run(s, "tap OnUpCommon UP_scr01_nankin_input");
		Assert.Contains("text: 鍵が開いた。", Run(s, "tap NankinInputCleaar"));
		Run(s, "back");
		// This Back opens the door, and its line comes within 2.5 s.
		Assert.Contains("text: 玄関が開いた。", Run(s, "wait 2.5"));
		Assert.Contains("STAGE CLEAR", Run(s, "back", "wait 1"));
	}

	[Fact]
	public void Stage03() {
		Stage s = Stage.Build("03");
		Assert.Contains("text: ステージ03が始まった。", s.Report());
		// KasatateAction 3 gives the driver, which must be selected before UnfloorNeji, because
		// otherwise the floor stays shut.
		Run(s, "back", "tap KasatateAction 1", "tap KasatateAction 3", "back", "select item_driver", "tap UnfloorNeji", "tap UnfloorNeji", "tap GetGrass", "back", "tap GetBox", "back");
		Assert.Equal(new[] { "item_glass", "item_box" }, s.mana.item.item_state);
		Run(s, "tap InputBoxShow");
		Assert.Equal("UP_scr02_box2", s.mana.up_screen.now_up);
		// The right order followed by OK closes every up-screen.
		Run(s, Order("BoxInputSt03", 1, 2, 3).Append("press BoxInputSt03 OnOkBtn").ToArray());
		Assert.False(s.mana.up_screen.isUp);
		Run(s, "tap InputBoxShow", "tap GetCutter", "back", "tap GetCutter2", "select item_cutter2", "tap OnUpCommon UP_scr02_board2", "tap CutHimoZoom");
		// item_cutter2 stays selected after CutHimoZoom.
		Assert.Equal(new[] { "item_glass", "item_cutter2_u" }, s.mana.item.item_state);
		// The whiteboard line needs 3.5 s of frames.
		Assert.Contains("text: ホワイトボードが動いた。", Run(s, "wait 3.5"));
		Assert.Contains("text: 窓が開いた。", Run(s, "back", "wait 0.5"));
		Assert.Contains("STAGE CLEAR", Run(s, "back", "wait 1"));
	}

	[Fact]
	public void Stage04() {
		Stage s = Stage.Build("04");
		Assert.Contains("text: ステージ04が始まった。", s.Report());
		// The first arrival at screen 2 shows a line.
		Assert.Contains("text: この画面に初めて来た。", Run(s, "back", "move 2"));
		Run(s, "back", "tap LockerCrossAction");
		Run(s, Presses("LockerInputSt04", 1, 5, 9, 7, 4));
		// The locker opens after the code has held for half a second on its zoom.
		Assert.Contains("text: 鍵が開いた。", Run(s, "wait 0.5"));
		Run(s, "tap LockerCrossAction", "tap GetSotugyou", "back", "tap GetScoop", "back", "tap OnUpCommon UP_scr03_chain_dial");
		Run(s, Presses("BucketInputSt04", 7, 2, 5, 9, 1));
		Assert.Contains("text: 鎖の鍵が開いて紙が出てきた。", Run(s, "wait 5"));
		Assert.Contains("text: 紙を開いた。", Run(s, "back", "wait 0.5"));
		Run(s, "back");
		Assert.Equal(new[] { "item_bunsyu", "item_scoop_paper3" }, s.mana.item.item_state);
		// ScoopActionFlower takes two taps, 1.5 s apart.
		Run(s, "back", "select item_scoop_paper3", "tap ScoopActionFlower", "wait 1.5", "tap ScoopActionFlower");
		Assert.Equal("item_key_library", s.mana.up_screen.now_up);
		Run(s, "back", "select item_key_library", "tap LibraryDoorKey", "wait 1");
		Assert.Contains("STAGE CLEAR", Run(s, "back", "wait 2"));
	}

	[Fact]
	public void Stage04RodAndBookPagesShowOneAtATime() {
		Stage s = Stage.Build("04");
		// Names come from SceneFill's field paths, the list's name plus an index; on lines come
		// before off lines in Report.
		Assert.Contains("on: st04up.bookpage[1]\noff: st04up.bookpage[6]", Run(s, "back", "tap BookPager", "wait 0.5"));
		Run(s, "tap GetRod", "back", "select item_rod1", "tap RodAction", "tap RodAction");
		Assert.Contains("on: st04up.rods[3]\noff: st04up.rods[2]", Run(s, "tap RodAction"));
		Assert.Contains("text: ロッドで紙飛行機に届いた。", Run(s, "tap KmihikoukiAction"));
	}

	[Fact]
	public void Stage07() {
		Stage s = Stage.Build("07");
		Assert.Contains("text: ステージ07が始まった。", s.Report());
		// The first look at the signboard shows its line over the zoom; later looks only zoom.
		Assert.Contains("text: 看板を初めて見た。\nup: UP_st7_up_kanban1", Run(s, "back", "tap FastKanbanLook"));
		Assert.DoesNotContain("text:", Run(s, "back", "tap FastKanbanLook"));
		Run(s, "back", "tap GetTosyoCard", "back", "tap UiButtonInput", "back");
		// After UiButtonInput, taps are refused, but the pad's buttons still take presses.
		Assert.Contains("refused", Run(s, "tap FastKanbanLook"));
		// たのしいかがく
		Run(s, new[] { 2, 12, 14, 10, 18, 15, 1 }.Select(b => "press St07PassInput OnPassBtn" + b).ToArray());
		Assert.Contains("text: 正しく押せた。", Run(s, "press St07PassInput OnOkBtn"));
		Assert.Contains("text: 理科の本を手に入れた。", Run(s, "back"));
		Run(s, "back", "tap ActionTourou");
		Run(s, Presses("TourouInputSt07", 3, 6, 1, 7));
		Assert.Contains("text: 鍵が開いた。", Run(s, "wait 0.5"));
		Run(s, "tap ActionTourou", "tap OpenTourouDoor", "tap GetHanabira");
		Assert.Equal(new[] { "item_book_sci1", "item_sakura_parts" }, s.mana.item.item_state);
		Run(s, "back", "back", "select item_sakura_parts", "tap HanabiraSet", "tap OnUpCommon UP_st7_jyomae_zoom");
		Run(s, Order("JomaeInputSt07", 5, 4, 1, 5, 4));
		// The event is reported after the last press's wait.
		Assert.Contains("event: JomaeInputSt07.okevent", Run(s, "wait 0.5"));
		Assert.Contains("STAGE CLEAR", Run(s, "back", "wait 5"));
	}

	[Theory]
	[InlineData("05", "UP_scr04_tanainput", "ShelfInputSt05", new[] { 8, 8, 5, 1 })]
	[InlineData("08", "UP_st8_last_box_input", "BoxInputSt08", new[] { 2, 3, 4, 6 })]
	public void DialLockOpensFromItsZoom(string nn, string zoom, string lockname, int[] code) {
		Stage s = Stage.Build(nn);
		Run(s, "tap OnUpCommon " + zoom);
		// code holds how many times each dial button is pressed, starting from dial 0.
		Run(s, Presses(lockname, code));
		Assert.Contains("event: " + lockname + ".okevent", Run(s, "wait 0.5"));
	}
}
