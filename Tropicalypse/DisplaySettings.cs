/*
 * Display mode read from Content/Configuration.xml in MainGame.Initialize.
 */
namespace Tropicalypse
{
	public class DisplaySettings
	{
		public bool IsFullScreen { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }
	}
}
