/*
 * Something that lives in a World: it owns a physics body, which the world hands to its
 * simulator, and the linked-list node the world keeps it in. Position is the body's position.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Bismuth.Framework.Physics;

namespace Bismuth.Framework.Environment
{
    public class Actor
    {
        public Actor()
        {
            Node = new LinkedListNode<Actor>(this);
            Body = new Body();
        }

        public LinkedListNode<Actor> Node { get; private set; }

        public Body Body { get; private set; }

        /// <summary>
        /// Set by the World that holds the actor, null while it is in none.
        /// </summary>
        public World World { get; set; }

        public Vector2 Position
        {
            get { return Body.Position; }
            set { Body.Position = value; }
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }
}
