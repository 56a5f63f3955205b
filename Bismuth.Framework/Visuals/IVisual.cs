using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework.Visuals
{
	public interface IDrawableVisual
	{
		void Draw(SpriteBatch spriteBatch);
		void Draw(PrimitiveBatch primitiveBatch);
	}

	public interface IVisual
	{
		string Name { get; set; }

		#region Position, Orientation & Scale properties

		/// <summary>
		/// Defines the origin of the visual.
		/// Differs from Position in that the origin is the point around which
		/// the visual rotates. ie. RenderPosition = Position - Origin.
		/// </summary>
		Vector2 Origin { get; set; }

		Vector2 Position { get; set; }
		float Rotation { get; set; }
		float Scale { get; set; }

		#endregion

		#region Rendering-related properties

		Color Color { get; set; }
		float Opacity { get; set; }
		bool IsVisible { get; set; }

		bool FlipH { get; set; }
		bool FlipV { get; set; }

		Matrix Transform { get; }
		Matrix WorldTransform { get; }

		// "World" relative Pos, Rot, Scale, Opacity property
		// for the whole Visual tree.
		Vector2 WorldPosition { get; }
		float WorldRotation { get; }
		float WorldScale { get; }
		bool WorldFlipH { get; }
		bool WorldFlipV { get; }
		float WorldOpacity { get; }

		#endregion

		#region Z-Index-related properties

		/// <summary>
		/// Z-Index for drawing. lowest drawn first.
		/// </summary>
		int ZIndex { get; set; }
		event EventHandler ZIndexChanged;

		#endregion

		#region Hierarchy/Heiarchical Property methods

		VisualCollection Children { get; }
		IVisual Parent { get; set; }

		#endregion

		#region Bound and Update methods

		bool HitTest(Vector2 position);
		void Update(GameTime gameTime);

		BoundingBox2D GetBounds();
		BoundingBox2D GetTransformedBounds();
		#endregion
	}
}
