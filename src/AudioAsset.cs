using UnityEngine;

/// <summary>
/// A sound asset, played through AudioPlayer.
/// </summary>
public class AudioAsset : Object
{
}
