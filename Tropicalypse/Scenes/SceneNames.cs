/*
 * Keys under which MainGame registers its scenes with SceneManager, and which are later used to
 * switch between them.
 */
namespace Tropicalypse.Scenes
{
	public class SceneNames
	{
		public const string Menu = "Menu";

		public const string Battle = "Battle";
	}
}
