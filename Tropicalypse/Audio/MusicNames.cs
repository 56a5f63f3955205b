/*
 * Cue names for the music tracks, passed to SoundManager.GetCue.
 */
namespace Tropicalypse.Audio
{
	public class MusicNames
	{
		public const string TitleSong = "TitleSong";
		public const string GameSong = "GameSong";
	}
}
