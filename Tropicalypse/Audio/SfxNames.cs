/*
 * Cue names for the sound effects, looked up with SoundManager.GetCue. Player plays Shoot on each
 * shot.
 */
namespace Tropicalypse.Audio
{
	public class SfxNames
	{
		public const string Death = "Death";

		public const string Hit = "Hit";

		public const string Landing = "Landing";

		public const string Moan = "Moan";

		public const string Shoot = "Shoot";
	}
}
