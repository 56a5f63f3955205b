/*
 * Runs the game through GameRunner.Run and checks the framework's content manager and drawing
 * against the game's built content and graphics device. The first test loads visuals, storyboards,
 * sprite frames and a texture, and compares object identity to tell a cached load from one made
 * with the new-instance flag set. The second places a zombie visual and checks hit testing and
 * whole-tree bounds. The third draws a two-body physics simulation into an offscreen render target
 * and reads the pixels back. Every expected size, count and name comes from the built assets these
 * tests load.
 */
using System;
using Bismuth.Framework.Assets;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Storyboarding;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Tropicalypse.Tests.Game.GameRunner;

namespace Tropicalypse.Tests.Framework
{
    /// <summary>
    /// The framework's content manager and drawing on the game's built content and device.
    /// </summary>
    public class ContentTests
    {
        [Fact]
        public void LoadsAssetsKeyedItemsSpriteFramesAndNewInstances()
        {
            // Run supplies the game whose ContentManager, SpriteBatch, PrimitiveBatch and
            // GraphicsDevice the checks use; every assertion runs inside the callback.
            Run(game =>
            {
                var content = game.ContentManager;

                var girl = content.Load<IVisual>("Visuals/Girl");
                // A second load of the same path without the new-instance flag must return the
                // very same object.
                Assert.Same(girl, content.Load<IVisual>("Visuals/Girl"));
                // FindVisual searches the loaded tree by name, and Assert.IsType both checks the
                // type and returns the cast SpriteVisual.
                var head = Assert.IsType<SpriteVisual>(VisualTreeHelper.FindVisual(girl, "Head"));
                // Sprite is cast to SpriteFrame to reach its texture; 512 is the width the built
                // head texture is expected to have.
                Assert.Equal(512, ((SpriteFrame)head.Sprite).Texture.Width);
                Assert.Equal(4, VisualTreeHelper.FindVisual(girl, "Braid").Children.Count);

                // Storyboards are keyed by file and item name, and a repeated load of the same
                // pair returns the cached object.
                var idle = content.Load<Storyboard>("Storyboards/Girl", "Idle");
                Assert.Same(idle, content.Load<Storyboard>("Storyboards/Girl", "Idle"));
                // Passing true asks for a fresh instance even though a cached one exists.
                Assert.NotSame(idle, content.Load<Storyboard>("Storyboards/Girl", "Idle", true));
                Assert.Equal(40, idle.FrameCount);
                Assert.IsType<PropertyAnimationUsingKeyFrames>(idle.Animations[0]);
                // The first animation's type depends on the item: Idle has key frames, Shoot an
                // OriginAnimation.
                Assert.IsType<OriginAnimation>(content.Load<Storyboard>("Storyboards/Girl", "Shoot").Animations[0]);
                // An item name missing from the file throws; Assert.Throws<Exception> passes only
                // for exactly System.Exception, not a subclass.
                Assert.Throws<Exception>(() => content.Load<Storyboard>("Storyboards/Girl", "Dance"));

                // Frames are served by name, whatever the case, all on the sheet's texture.
                var frame = content.Load<SpriteFrame>("SpriteSheets/Girl", "ArrowHit2");
                Assert.Equal(new Rectangle(0, 0, 70, 12), frame.Rectangle);
                var sheet = content.Load<SpriteSheet>("SpriteSheets/Girl");
                // The lower-case key here, against the mixed-case name loaded above, is what
                // exercises the case-insensitive lookup.
                Assert.Equal(frame.Rectangle, sheet["arrowhit2"].Rectangle);
                // AddNameForIndex gives frame 0 a further name, and the name indexer then reaches
                // the same frame as the integer indexer.
                sheet.AddNameForIndex("Quiver", 0);
                Assert.Equal(sheet[0].Rectangle, sheet["Quiver"].Rectangle);
                Assert.Same(sheet.Texture, frame.Texture);
                // A frame that an asset builds without a texture draws nothing.
                var blank = (SpriteFrame)new SpriteFrameAsset { Rectangle = frame.Rectangle }.Load(content);
                // Drawing needs an open Begin/End pair; the check is that drawing the textureless
                // frame raises nothing.
                game.SpriteBatch.Begin();
                blank.Draw(game.SpriteBatch, Vector2.Zero, Color.White);
                game.SpriteBatch.End();

                // Both Arrow loads set the new-instance flag, so they return two distinct objects.
                var arrow = content.Load<IVisual>("Visuals/Arrow", true);
                Assert.NotSame(arrow, content.Load<IVisual>("Visuals/Arrow", true));
                Assert.Equal(200, content.Load<Texture2D>("Textures/Generel/Shadow").Width);
            });
        }

        [Fact]
        public void HitTestFindsTheTopmostPartAndBoundsCoverTheTree()
        {
            Run(game =>
            {
                // Loaded as a fresh copy, so moving it leaves any cached Zombie untouched.
                var zombie = game.ContentManager.Load<IVisual>("Visuals/Zombie", true);
                // The probe points below are offsets from this position, with smaller Y higher up.
                zombie.Position = new Vector2(500, 1000);

                Assert.Equal("Body", VisualTreeHelper.HitTest(zombie, new Vector2(500, 1000 - 305)).Name);
                // The front arm (ZIndex 2) lies over the body there.
                Assert.Equal("ArmFront", VisualTreeHelper.HitTest(zombie, new Vector2(500 - 29, 1000 - 395)).Name);
                // 200 to the left of the zombie no part is hit, so HitTest returns null.
                Assert.Null(VisualTreeHelper.HitTest(zombie, new Vector2(300, 1000 - 305)));

                // GetBounds covers the whole tree: the bottom is expected at the zombie's position
                // and the top 507 above, compared to one decimal place.
                var bounds = VisualTreeHelper.GetBounds(zombie);
                Assert.Equal(1000f, bounds.Max.Y, 1);
                Assert.Equal(1000f - 507, bounds.Min.Y, 1);
                // Only the left edge's side is pinned, not its exact value.
                Assert.True(bounds.Min.X < 500 - 100);
            });
        }

        [Fact]
        public void PhysicsDebugViewDrawsBodiesAndLinks()
        {
            Run(game =>
            {
                // Two bodies 200 apart joined by a link of length 200; nothing is stepped, only
                // drawn.
                var simulator = new PhysicsSimulator();
                var a = new Body { Position = new Vector2(100, 100) };
                var b = new Body { Position = new Vector2(300, 100) };
                simulator.Add(a);
                simulator.Add(b);
                simulator.Add(new Link(a, b, 200));

                var device = game.GraphicsDevice;
                // Row-major 400 by 200 buffer, so pixel (x, y) sits at index y * 400 + x.
                var pixels = new Color[400 * 200];
                using (var target = new RenderTarget2D(device, 400, 200))
                {
                    device.SetRenderTarget(target);
                    device.Clear(Color.Black);
                    // With the identity matrix, world coordinates land on pixels unchanged.
                    game.PrimitiveBatch.TransformMatrix = Matrix.Identity;
                    simulator.Draw(game.PrimitiveBatch);
                    device.SetRenderTarget(null);
                    target.GetData(pixels);
                }

                // Each body is a red disc of radius 8 around its position, no bigger.
                Assert.Equal(Color.Red, pixels[100 * 400 + 300 + 7]);
                // Seven pixels above body b is still red, while ten pixels right or above (the
                // next two checks) is the black background.
                Assert.Equal(Color.Red, pixels[(100 - 7) * 400 + 300]);
                Assert.Equal(Color.Black, pixels[100 * 400 + 300 + 10]);
                Assert.Equal(Color.Black, pixels[(100 - 10) * 400 + 300]);
                // (200, 100), midway between the bodies, is on the turquoise link line; 50 pixels
                // below it is black.
                Assert.Equal(Color.Turquoise, pixels[100 * 400 + 200]);
                Assert.Equal(Color.Black, pixels[150 * 400 + 200]);
            });
        }
    }
}
