// Stand-in for the MasterAudio asset, a Unity audio mixer: it keeps the two volumes and logs each
// sound it would play. There is no sound device.
using UnityEngine;

public static class MasterAudio
{
	public static float PlaylistMasterVolume;
	public static float MasterVolumeLevel;

	// The callers leave pitch, delay, variation and the two switches at their defaults.
	public static void PlaySound(string soundName, float volume, float? pitch, float delay, string variationName, bool flag1, bool flag2)
	{
		Debug.Log("Sound " + soundName + " at volume " + volume * MasterVolumeLevel);
	}
}
