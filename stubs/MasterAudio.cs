// Stand-in for the MasterAudio asset: not MasterAudio, no audio device here; PlaySound prints the sound and volume.
using System;

public static class MasterAudio {
	public static float MasterVolumeLevel, PlaylistMasterVolume;

	public static void PlaySound(string sound) {
		Console.WriteLine("sound " + sound + " at volume " + MasterVolumeLevel);
	}
}
