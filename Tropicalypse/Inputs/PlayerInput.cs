/*
 * Named input actions for one player, loaded as an array from Content/Inputs/PlayerInput.xml. The
 * menu reacts to any player's Jump or Exit.
 */
using Bismuth.Framework.Input;

namespace Tropicalypse.Inputs
{
	public class PlayerInput
	{
		public ActionInput FireA { get; set; }

		public ActionInput Jump { get; set; }

		public ActionInput Up { get; set; }

		public ActionInput Down { get; set; }

		public ActionInput Left { get; set; }

		public ActionInput Right { get; set; }

		public ActionInput Exit { get; set; }
	}
}
