// Stand-in for the audio toolkit's AudioController: sound is a device, so nothing is heard. It
// keeps, in order, what was played and stopped, for a host to show.
using System.Collections.Generic;

public class AudioObject { }

public static class AudioController {
	/// <summary>"play name", "stop name", "music name" and "music stop", oldest first.</summary>
	public static readonly List<string> log = new List<string>();

	public static AudioObject Play(string audioID) {
		log.Add("play " + audioID);
		return new AudioObject();
	}
	public static void Stop(string audioID) { log.Add("stop " + audioID); }
	public static void PlayMusic(string audioID) { log.Add("music " + audioID); }
	public static void StopMusic(float fadeOut) { log.Add("music stop"); }
}
