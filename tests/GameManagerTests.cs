/*
 * Checks GameManager's rules for items, up-screens, text and input stops by playing stages through
 * Stage commands and reading the manager's fields.
 */
using Xunit;
using static Play;

public class GameManagerTests {
	[Fact]
	public void ItemSelectMarksOneItemAndItemUseTakesItSelectedOrNot() {
		Stage s = Stage.Build("03");
		Run(s, "back", "tap KasatateAction 3", "back", "tap UnfloorNeji", "tap GetBox", "back");
		Assert.Equal(new[] { "item_driver", "item_box" }, s.mana.item.item_state);
		Run(s, "select item_driver", "select item_box");
		// Only the last selection is marked: item_driver_u goes back to item_driver when item_box
		// is selected.
		Assert.Equal(new[] { "item_driver", "item_box_u" }, s.mana.item.item_state);

		// The driver opens the floor only while it is the selected item, and is used up then.
		Assert.Contains("text: 床はまだ開かない。", Run(s, "tap UnfloorNeji"));
		Run(s, "select item_driver", "tap UnfloorNeji");
		// The driver was removed in its selected form, item_driver_u.
		Assert.Equal(new[] { "item_box" }, s.mana.item.item_state);
		// An unselected name is removed as it stands.
		s.mana.ItemUse("item_box");
		Assert.Empty(s.mana.item.item_state);
	}

	[Fact]
	public void UpScreensStackAndBackClosesTheTopWithItsText() {
		Stage s = Stage.Build("04");
		Run(s, "back", "tap GetSotugyou");
		Assert.Equal("item_bunsyu", s.mana.up_screen.now_up);
		Run(s, "tap OnUpCommon UP_scr03_locker_input");
		// The stack lists the first-opened up-screen first.
		Assert.Equal(new[] { "item_bunsyu", "UP_scr03_locker_input" }, s.mana.up_screen.up_list);
		Run(s, "back");
		Assert.Equal("item_bunsyu", s.mana.up_screen.now_up);
		Run(s, "back");
		Assert.Equal("", s.mana.up_screen.now_up);
		Assert.False(s.mana.up_screen.isUp);
	}

	[Fact]
	public void UpscreenBackDoesNotRunBackBtnAction() {
		Stage s = Stage.Build("02");
		Run(s, "back", "tap OnUpCommon UP_scr01_nankin_input", "tap NankinInputCleaar");
		// NankinInputCleaar closed the up-screen itself, without a Back press.
		Assert.False(s.mana.up_screen.isUp);
		// Only the next Back press opens the door.
		Assert.Contains("up: UP_scr01_genkan", Run(s, "back"));
	}

	[Fact]
	public void TextRunStopsAtTheEndRow() {
		Stage s = Stage.Build("02");
		Run(s, "back", "move 1");
		// Only the rows before the End row are joined; here there is one.
		Assert.Equal("はじめて移動した。", s.mana.textwindow.label.text);
		Assert.True(s.mana.textwindow.obj.activeSelf);
		Run(s, "back");
		Assert.False(s.mana.textwindow.obj.activeSelf);
	}

	[Fact]
	public void UpEventStopRefusesTapsAndHidesBackUntilTheAnimationEnds() {
		Stage s = Stage.Build("02");
		Run(s, "back");
		Run(s, "tap WaterTapAction");
		Assert.Contains("refused", Run(s, "tap GetScr01Duster"));
		// Back is hidden as well as taps stopped, so both are refused.
		Assert.Contains("refused", Run(s, "back"));
		Run(s, "wait 1");
		Assert.Contains("items: item_zoukin1", Run(s, "tap GetScr01Duster"));
		Assert.DoesNotContain("refused", Run(s, "back"));
	}
}
