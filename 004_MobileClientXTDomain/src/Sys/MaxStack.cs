/*
 * A stack that holds a fixed number of items and is stored in a linked list whose first node is
 * the top. Once it is full, a new push drops the oldest item instead of growing. Pop and Peek
 * throw InvalidOperationException on an empty stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MobileClientXT.Domain.Sys
{
    [Serializable]
    public class MaxStack<T>
    {
        private readonly int limit;
        private readonly LinkedList<T> stackList;
        #region Construction

        public MaxStack(int maxSize)
        {
            limit = maxSize;
            stackList = new LinkedList<T>();
        }

        #endregion

        #region Operations

        public void Push(T value)
        {
            // Only an exact match with the limit triggers eviction. With limit 3 and items c, b, a
            // (top first), Push(d) removes a and leaves d, c, b.
            if (stackList.Count == limit)
            {
                stackList.RemoveLast();
            }
            stackList.AddFirst(value);
        }

        public T Pop()
        {
            if (stackList.Count > 0)
            {
                T value = stackList.First.Value;
                stackList.RemoveFirst();
                return value;
            }
            throw new InvalidOperationException("Stack ist leer");
        }

        public T Peek()
        {
            if (stackList.Count > 0)
            {
                T value = stackList.First.Value;
                return value;
            }
            throw new InvalidOperationException("Stack ist leer");
        }

        public void Clear()
        {
            stackList.Clear();
        }

        public int Count
        {
            get { return stackList.Count; }
        }

        /// <summary>
        /// Returns false on an empty stack instead of letting Peek throw. The comparison calls
        /// Equals on the top item.
        /// </summary>
        public bool IsTop(T value)
        {
            var isTop = false;
            if (Count > 0)
            {
                isTop = Peek().Equals(value);
            }
            return isTop;
        }

        public bool Contains(T value)
        {
            var found = false;
            if (Count > 0)
            {
                found = stackList.Contains(value);
            }
            return found;
        }

        /// <summary>
        /// Non-generic enumerator over the linked list, yielding from top to bottom.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return stackList.GetEnumerator();
        }

        #endregion
    }
}
