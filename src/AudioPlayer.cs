using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one-shot sounds. There is no audio output: each blast is recorded with its position.
/// </summary>
public static class AudioPlayer
{
	public static readonly List<KeyValuePair<AudioAsset, Vector3>> blasts = new List<KeyValuePair<AudioAsset, Vector3>>();

	public static void Blast(AudioAsset asset, Vector3 position)
	{
		blasts.Add(new KeyValuePair<AudioAsset, Vector3>(asset, position));
	}
}
