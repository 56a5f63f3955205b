/*
 * Keeps an owner's child visuals in a list sorted by ascending ZIndex, with equal depths in
 * arrival order. Add claims an unparented child for the owner and subscribes to its ZIndexChanged
 * event, whose handler moves the child to its new place. Remove and Clear undo both the parent
 * link and the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bismuth.Framework.Visuals
{
    public class VisualCollection : ICollection<IVisual>
    {
        /// <summary>
        /// Set as the Parent of every added child; the parameterless constructor leaves it null.
        /// </summary>
        private IVisual _owner;
        private List<IVisual> _items = new List<IVisual>();

        #region Constructors

        public VisualCollection()
        {

        }

        public VisualCollection(IVisual owner)
        {
            _owner = owner;
        }

        #endregion

        #region ICollection<IVisual> Members

        public void Add(IVisual item)
        {
            // A child can sit under only one owner, so it must first be removed from its previous
            // collection.
            if (item.Parent != null)
            {
                throw new InvalidOperationException("child belongs to another Visual.");
            }

            item.Parent = _owner;
            // This subscription keeps the list sorted when the child's depth changes later.
            item.ZIndexChanged += Visual_ZIndexChanged;

            InternalAdd(item);
        }

        public bool Remove(IVisual item)
        {
            if (item.Parent != _owner)
            {
                throw new InvalidOperationException("child is not in the current Visual.Children.");
            }

            item.Parent = null;
            item.ZIndexChanged -= Visual_ZIndexChanged;

            return _items.Remove(item);
        }

        #endregion

        #region ICollection<IVisual> Implementation

        public void Clear()
        {
            for(int i = 0; i < _items.Count; ++i)
            {
                var visual = _items[i];
                visual.Parent = null;
                visual.ZIndexChanged -= Visual_ZIndexChanged;
            }

            _items.Clear();
        }

        private void InternalAdd(IVisual item)
        {
            // Removing first means a child already in the list is moved, not duplicated.
            _items.Remove(item);

            int i = 0;
            // Skips every item whose ZIndex is less than or equal to the new one. With depths 1,
            // 2, 2, 5, a new 2 stops at index 3, just before the 5.
            for (; i < _items.Count && _items[i].ZIndex <= item.ZIndex; ++i) { }
            _items.Insert(i, item);
        }

        private void Visual_ZIndexChanged(object sender, EventArgs e)
        {
            var visual = (IVisual)sender;
            _items.Remove(visual);
            InternalAdd(visual);
        }

        public IVisual this[int index]
        {
            get { return _items[index]; }
        }

        public bool Contains(IVisual item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(IVisual[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<IVisual> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion
    }
}
