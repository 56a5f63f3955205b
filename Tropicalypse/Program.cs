/*
 * Entry point that runs the game and disposes of it once Run returns.
 */
namespace Tropicalypse
{
	static class Program
	{
		static void Main(string[] args)
		{
			using (var game = new MainGame())
			{
				game.Run();
			}
		}
	}
}
