/*
 * Recycles objects through a stack. Fetch pops a spare or constructs a new one. Insert pushes a
 * returned item unless a nonzero maximum has been reached, in which case the item is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bismuth.Framework.Particles
{
    public class Pool<T> where T : new()
    {
        private int _maxSize;
        private Stack<T> _stack = new Stack<T>();

        public Pool()
        {
        }

        public Pool(int size)
            : this(size, 0)
        {
        }

        public Pool(int size, int maxSize)
        {
            // A maxSize of 0 means no cap; size objects are created up front.
            _maxSize = maxSize;

            for (int i = 0; i < size; i++)
                _stack.Push(new T());
        }

        public T Fetch()
        {
            if (_stack.Count > 0)
                return _stack.Pop();

            return new T();
        }

        public void Insert(T item)
        {
            if (_maxSize == 0 || _stack.Count < _maxSize)
                _stack.Push(item);
        }

        public void Clear()
        {
            _stack.Clear();
        }
    }
}
