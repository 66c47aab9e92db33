/*
 * Checks lock behaviour through Stage: dial wrap-around and a hold timer, order locks, sequence
 * locks that reset after a full wrong run, and a pass pad matched as a whole.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LockTests {
	[Fact]
	public void DialLockWrapsAndOpensOnceAfterTheCodeHoldsHalfASecondOnItsZoom() {
		Stage s = Stage.Build("04");
		// Eleven turns wrap dial 0 past its tenth sprite to 1.
		Run(s, Presses("LockerInputSt04", 11));
		SpriteController dial = ((LockerInputSt04)s.locks["LockerInputSt04"]).btns[0];
		// SceneFill gives each sprite list ten sprites named 0 to 9, so the sprite's name is the
		// digit shown.
		Assert.Equal("1", dial.GetComponent<SpriteRenderer>().sprite.name);

		// Dial 0 already reads 1, so the dials now read 1, 5, 9, 7, 4, the code that opens the
		// locker in Stage04.
		Run(s, Presses("LockerInputSt04", 0, 5, 9, 7, 4));
		Run(s, "wait 1");
		// Nothing fires yet, because the locker zoom is not open.
		Assert.Empty(s.events);

		// Leaving the zoom before 0.5 s restarts the wait.
		Run(s, "back", "tap LockerCrossAction", "wait 0.3", "back", "tap LockerCrossAction", "wait 0.3");
		Assert.Empty(s.events);
		Run(s, "wait 0.2");
		// Only the second stay reaches half a second, counting its 0.3 s and 0.2 s waits.
		Assert.Equal(new[] { "LockerInputSt04.okevent" }, s.events);
		Run(s, "tap LockerCrossAction", "wait 1");
		// Reopening the zoom with the code still set does not fire the event again.
		Assert.Single(s.events);
	}

	[Theory]
	[InlineData("03", "BoxInputSt03", new[] { 1, 2, 3 })]
	[InlineData("05", "BookInputSt05", new[] { 1, 0, 1, 1, 0, 1 })]
	public void OrderLockOpensOnTheRightOrderAndLocksItsButtonsHalfASecondOnAWrongOne(string nn, string lockname, int[] answer) {
		Stage s = Stage.Build(nn);
		// Pressing button 0 once and then OK is a wrong order.
		Run(s, Order(lockname, 0).Append("press " + lockname + " OnOkBtn").ToArray());
		Assert.DoesNotContain(lockname + ".okevent", s.events);
		// 0.4 s after the miss, the numbered buttons are still off.
		Assert.Contains("refused", Run(s, "wait 0.4", "press " + lockname + " OnBtn 1"));
		Run(s, "wait 0.1");

		// The wrong press was cleared, so the answer alone now opens it.
		Run(s, Order(lockname, answer).Append("press " + lockname + " OnOkBtn").ToArray());
		Assert.Contains(lockname + ".okevent", s.events);
		Assert.Contains("refused", Run(s, "press " + lockname + " OnBtn 1"));
	}

	[Theory]
	[InlineData("06", "BoxInputSt06", "UP_st6_up_uta_box2_input", "ngevent", new[] { 4, 3, 1, 2 })]
	[InlineData("07", "JomaeInputSt07", "UP_st7_jyomae_zoom", "errorevent", new[] { 5, 4, 1, 5, 4 })]
	public void SequenceLockResetsAfterAFullWrongSequence(string nn, string lockname, string zoom, string error, int[] answer) {
		Stage s = Stage.Build(nn);
		Run(s, "tap OnUpCommon " + zoom);
		int[] wrong = Enumerable.Repeat(1, answer.Length).ToArray();
		Run(s, Order(lockname, wrong.Take(answer.Length - 1).ToArray()));
		Assert.Empty(s.events);
		Run(s, Order(lockname, 1));
		// Only the last press of the full wrong run fires the error event.
		Assert.Equal(new[] { lockname + "." + error }, s.events);
		Assert.Contains("refused", Run(s, "press " + lockname + " OnBtn 1"));

		Run(s, "wait 0.5");
		Run(s, Order(lockname, answer));
		Run(s, "wait 0.5");
		Assert.Equal(lockname + ".okevent", s.events.Last());
	}

	[Fact]
	public void PassPadMatchesTheWholeTextAndClearsOnAMiss() {
		Stage s = Stage.Build("05");
		St05PassInput pad = (St05PassInput)s.locks["St05PassInput"];
		// ひ, か, り are buttons 7, 15 and 5; the answer is ひかり.
		Run(s, "press St05PassInput OnPassBtn7", "press St05PassInput OnPassBtn15");
		Assert.Equal("ひか", pad.text.text);
		Run(s, "press St05PassInput OnOkBtn");
		Assert.Equal("", pad.text.text);
		Run(s, "press St05PassInput OnPassBtn7", "press St05PassInput OnPassBtn15", "press St05PassInput OnPassBtn5", "press St05PassInput OnPassBtn5", "press St05PassInput OnOkBtn");
		// One ngevent comes from OK on the partial ひか and one from ひかりり, because the whole text
		// must match.
		Assert.Equal(new[] { "St05PassInput.ngevent", "St05PassInput.ngevent" }, s.events);

		Run(s, "press St05PassInput OnPassBtn7", "press St05PassInput OnPassBtn15", "press St05PassInput OnPassBtn5", "press St05PassInput OnOkBtn");
		// A match fires okevent1, not okevent.
		Assert.Equal("St05PassInput.okevent1", s.events.Last());
		Assert.Contains("refused", Run(s, "press St05PassInput OnPassBtn7"));
	}
}
