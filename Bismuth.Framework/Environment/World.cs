/*
 * Owns a set of actors and the physics simulator that moves their bodies. Update steps physics
 * first, then updates every actor in list order, then applies pending changes. Add and Remove only
 * queue an actor, so actors can add or remove others during their own update without changing the
 * list while it is being walked. PhysicsSimulator must be set before Update runs or any queued add
 * is applied.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Bismuth.Framework.Environment
{
    public class World
    {
        private readonly LinkedList<Actor> _actors = new LinkedList<Actor>();
        private readonly List<Actor> _addActors = new List<Actor>();
        private readonly List<Actor> _removeActors = new List<Actor>();

        public IPhysicsSimulator PhysicsSimulator
        {
            get;
            set;
        }

        public IEnumerable<Actor> Actors
        {
            get { return _actors; }
        }

        public void Update(GameTime gameTime)
        {
            PhysicsSimulator.Update(gameTime);

            for (var node = _actors.First; node != null; node = node.Next)
            {
                var actor = node.Value;
                actor.Update(gameTime);
            }
            // Changes made during this frame take effect only after every actor has been updated.
            AddRemoveActors();
        }

        public void Add(Actor actor)
        {
            _addActors.Add(actor);
        }

        public void Remove(Actor actor)
        {
            _removeActors.Add(actor);
        }

        private void AddRemoveActors()
        {
            // Removals run before additions. An actor queued for both in the same frame therefore
            // ends up in the world, whichever call came first.
            foreach (var actor in _removeActors)
            {
                InternalRemove(actor);
            }
            _removeActors.Clear();

            foreach (var actor in _addActors)
            {
                InternalAdd(actor);
            }
            _addActors.Clear();
        }

        private void InternalAdd(Actor actor)
        {
            // A second queued Add of the same actor also lands here, because its World is already
            // set by the first.
            if (actor.World != null)
            {
                throw new System.InvalidOperationException("Actor belongs to another World.");
            }
            // The list stores the actor's own node. An actor can therefore sit in only one list,
            // and removal by node needs no search.
            _actors.AddLast(actor.Node);
            actor.World = this;
            PhysicsSimulator.Add(actor.Body);
        }

        private void InternalRemove(Actor actor)
        {
            // Removing an actor that belongs to no world or to another world does nothing.
            if (actor.World != this)
            {
                return;
            }
            _actors.Remove(actor.Node);
            actor.World = null;
            PhysicsSimulator.Remove(actor.Body);
        }
    }
}
