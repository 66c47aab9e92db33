/*
 * Builds one stage from the game's own types by reflection and plays it by text commands. Build
 * creates the stage's manager and locks and fills their serialized fields through SceneFill. It
 * hooks each lock's non-public UnityEvent fields to the events list and, where Wiring names one,
 * to a manager handler. Do runs one command and one frame, then returns Report, which tells only
 * what changed since the previous Report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Does the engine's and the scene's part for one stage: builds its manager and locks, fills their
/// fields as the scene would, wires the lock events, runs the frames and plays typed commands,
/// telling after each what changed.
/// </summary>
public class Stage {
	/// <summary>
	/// 50 frames make one second, so wait 1 runs 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	/// <summary>
	/// The keys are the only stages Build accepts; 02 has no lock.
	/// </summary>
	static readonly Dictionary<string, string[]> StageLocks = new Dictionary<string, string[]> {
		["02"] = new string[0],
		["03"] = new[] { "BoxInputSt03" },
		["04"] = new[] { "LockerInputSt04", "BucketInputSt04" },
		["05"] = new[] { "BookInputSt05", "ShelfInputSt05", "St05PassInput" },
		["06"] = new[] { "BoxInputSt06" },
		["07"] = new[] { "TourouInputSt07", "JomaeInputSt07", "St07PassInput" },
		["08"] = new[] { "BoxInputSt08" },
	};

	/// <summary>The manager handler that the scene wires each lock event to.</summary>
	static readonly Dictionary<string, string> Wiring = new Dictionary<string, string> {
		["BoxInputSt03.okevent"] = "BoxInputClear",
		["BoxInputSt03.ngevent"] = "BoxInputNg",
		["LockerInputSt04.okevent"] = "InputLockerClear",
		["BucketInputSt04.okevent"] = "InputBucketClear",
		["TourouInputSt07.okevent"] = "TourouInputClezr",
		["JomaeInputSt07.okevent"] = "JoumaeInputClear",
		["St07PassInput.okevent1"] = "UiButtonInputOk",
		["St07PassInput.ngevent"] = "UiButtonInputNg",
	};

	/// <summary>The pads' answers, textanswer[0] in the scene.</summary>
	static readonly Dictionary<string, string> Answers = new Dictionary<string, string> {
		["St05PassInput"] = "ひかり",
		["St07PassInput"] = "たのしいかがく",
	};

	public GameManager mana;
	public readonly Dictionary<string, MonoBehaviour> locks = new Dictionary<string, MonoBehaviour>();
	/// <summary>The lock events fired, oldest first.</summary>
	public readonly List<string> events = new List<string>();

	/// <summary>
	/// Holds each object's activeSelf at the last report; an object that Report sees for the first
	/// time is only recorded, not listed as on or off.
	/// </summary>
	readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
	string text = "", up = "", items = "";
	bool textshown, cleared;
	int eventsseen;

	public static Stage Build(string nn) {
		if (!StageLocks.ContainsKey(nn)) throw new ArgumentException("no stage " + nn + "; stages are 02 to 08");
		// Each new GameObject registers itself with EngineLoop, so the previous stage's objects
		// and coroutines must be cleared first.
		EngineLoop.Reset();
		AudioController.log.Clear();
		Stage stage = new Stage();
		Assembly game = typeof(GameManager).Assembly;
		stage.mana = (GameManager)new GameObject("Manager" + nn).AddComponent(game.GetType("Manager" + nn));
		SceneFill.Fill(stage.mana, stage.mana);
		foreach (string lockname in StageLocks[nn]) {
			MonoBehaviour lk = (MonoBehaviour)new GameObject(lockname).AddComponent(game.GetType(lockname));
			SceneFill.Fill(lk, stage.mana);
			foreach (FieldInfo f in lk.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(UnityEvent))) {
				string evname = lockname + "." + f.Name;
				UnityEvent ev = (UnityEvent)f.GetValue(lk);
				// This listener is added before the handler, so the event's name is logged before
				// its handler runs.
				ev.AddListener(() => stage.events.Add(evname));
				if (Wiring.TryGetValue(evname, out string handler)) {
					ev.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), stage.mana, handler));
				}
			}
			if (Answers.TryGetValue(lockname, out string answer)) {
				lk.GetType().GetField("textanswer").SetValue(lk, new List<string> { answer });
			}
			stage.locks[lockname] = lk;
		}
		// Sets the baseline before the start frames, so the next report shows what each Start did,
		// such as the opening text.
		stage.Report();
		// Runs five frames; the first runs Start on each active, enabled component.
		stage.Run(0.1f);
		return stage;
	}

	public void Run(float seconds) {
		// The 1e-4 margin keeps float drift from adding a frame: 0.5 runs t = 0 to 0.48, which is
		// 25 frames.
		for (float t = 0; t < seconds - 1e-4f; t += FrameTime) EngineLoop.Frame(FrameTime);
	}

	/// <summary>Plays one command, runs a frame and tells what changed.</summary>
	public string Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string said = "";
		try {
			said = Command(w);
			// This frame runs after refusals too, so each non-blank command costs one frame, and
			// wait 0.5 covers 26 frames.
			EngineLoop.Frame(FrameTime);
		} catch (Exception e) {
			// A missing word, a bad number or a handler's exception lands here; the frame is
			// skipped but the report still runs.
			said = "error: " + e.Message + "\n";
		}
		return said + Report();
	}

	string Command(string[] w) {
		switch (w[0]) {
		case "tap":
			if (mana.up_screen.eventstop || mana.screen.blocker.activeSelf) return "refused: input is stopped\n";
			Call(mana, w[1], w.Skip(2).ToArray());
			break;
		case "press":
			MonoBehaviour lk = locks.TryGetValue(w[1], out lk) ? lk : throw new ArgumentException("no lock " + w[1] + " in this stage");
			// A press counts as a button press when it has an argument or its handler name ends in
			// a digit, such as OnBtn 1 or OnPassBtn7; OnOkBtn does not, so it passes while the
			// buttons are off.
			bool numbered = w.Length > 3 || char.IsDigit(w[2][w[2].Length - 1]);
			// Refused only when every entry of btncols is disabled.
			if (numbered && !((IEnumerable)lk.GetType().GetField("btncols").GetValue(lk)).Cast<Behaviour>().Any(c => c.enabled)) {
				return "refused: " + w[1] + "'s buttons are off\n";
			}
			Call(lk, w[2], w.Skip(3).ToArray());
			break;
		case "select":
			mana.ItemSelect(w[1]);
			break;
		case "back":
			if (!mana.ui.tool.action.obj.activeSelf) return "refused: the Back button is hidden\n";
			mana.BackBtnAction();
			break;
		case "move":
			if (!mana.ui.tool.move.obj.activeSelf) return "refused: the move arrows are hidden\n";
			mana.LocationEvent(int.Parse(w[1]));
			break;
		case "wait":
			Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		default:
			return "refused: commands are tap, press, select, back, move and wait\n";
		}
		return "";
	}

	static void Call(object target, string method, string[] args) {
		// Takes the first public method with that name and argument count, inherited methods
		// included; overloads are told apart by argument count only.
		MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
			?? throw new ArgumentException("no handler " + method + " with " + args.Length + " argument(s)");
		object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		// DoNotWrapExceptions lets the handler's own exception message reach Do unwrapped.
		m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
	}

	/// <summary>What changed since the last report: sounds, lock events, text, up-screen, items,
	/// objects turned on or off, and the stage clear.</summary>
	public string Report() {
		StringBuilder sb = new StringBuilder();
		if (AudioController.log.Count > 0) sb.AppendLine("sound: " + string.Join(", ", AudioController.log));
		AudioController.log.Clear();
		if (events.Count > eventsseen) sb.AppendLine("event: " + string.Join(", ", events.Skip(eventsseen)));
		eventsseen = events.Count;

		bool nowshown = mana.textwindow.obj.activeSelf;
		// Text is reported when the window opens or when its label changes while open; line breaks
		// show as " / ".
		if (nowshown && (!textshown || text != mana.textwindow.label.text)) sb.AppendLine("text: " + mana.textwindow.label.text.Replace("\n", " / "));
		if (!nowshown && textshown) sb.AppendLine("text closed");
		textshown = nowshown;
		text = mana.textwindow.label.text;

		string nowup = string.Join(" > ", mana.up_screen.up_list);
		if (up != nowup) sb.AppendLine("up: " + (nowup == "" ? "(none)" : nowup));
		up = nowup;

		string nowitems = string.Join(", ", mana.item.item_state);
		if (items != nowitems) sb.AppendLine("items: " + (nowitems == "" ? "(none)" : nowitems));
		items = nowitems;

		List<string> on = new List<string>(), off = new List<string>();
		foreach (GameObject obj in EngineLoop.Objects) {
			// The text window is skipped because the text lines already report it.
			if (obj != mana.textwindow.obj && shown.TryGetValue(obj, out bool was) && was != obj.activeSelf) (obj.activeSelf ? on : off).Add(obj.name);
			shown[obj] = obj.activeSelf;
		}
		if (on.Count > 0) sb.AppendLine("on: " + string.Join(", ", on));
		if (off.Count > 0) sb.AppendLine("off: " + string.Join(", ", off));

		// Printed once, when Up_StageClear first becomes the top up-screen.
		if (!cleared && mana.up_screen.now_up == "Up_StageClear") sb.AppendLine("STAGE CLEAR");
		cleared = mana.up_screen.now_up == "Up_StageClear";
		return sb.ToString();
	}
}
