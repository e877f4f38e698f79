/*
 * A singly linked list of reference-type values, serializable, that stores only its head. It
 * supports prepending, inserting after a given node, dropping the head, linear search, counting
 * and finding. No count or tail is kept, so counting walks every node. The state-machine code uses
 * it to build ordered state paths and trim them from the front.
 */
using System;
using UnityEngine;

namespace Valrarel
{
    namespace Collection
    {
        [Serializable]
        public class LinkedArray<T> where T : class
        {
            public LinkedArray() { }

            public LinkedArrayNode<T> pFirst { get { return first_; } }

            /// <summary>
            /// Prepends in constant time; the new node points at the old head.
            /// </summary>
            public void AddFirst(T node)
            {
                var linkedNode = new LinkedArrayNode<T>(node);
                linkedNode.pNext = pFirst;
                first_ = linkedNode;
            }

            /// <summary>
            /// Inserts in constant time right after the given node. Successive calls that advance
            /// the node build a list in call order.
            /// </summary>
            public void AddAfter(LinkedArrayNode<T> linked_array_node, T node)
            {
                var new_node = new LinkedArrayNode<T>(node);
                new_node.pNext = linked_array_node.pNext;
                linked_array_node.pNext = new_node;
            }

            /// <summary>
            /// Detaches the old head's link before dropping it. On an empty list pFirst is null and
            /// this throws NullReferenceException.
            /// </summary>
            public void RemoveFirst()
            {
                var first_node = pFirst.pNext;
                pFirst.pNext = null;
                first_ = first_node;
            }

            /// <summary>
            /// Compares with each stored value's Equals and stops at the first match.
            /// </summary>
            public bool Contains(T node)
            {
                for (var curr = pFirst; curr != null; curr = curr.pNext)
                {
                    if (curr.pValue.Equals(node))
                        return true;
                }

                return false;
            }

            public int CalcualteCount()
            {
                int count = 0;

                for (var curr = first_; curr != null; curr = curr.pNext)
                {
                    ++count;
                }

                return count;
            }

            /// <summary>
            /// Returns the first value the predicate accepts, or null because T is a class.
            /// </summary>
            public T FindFirst(Predicate<T> predicate)
            {
                for (var node = first_; node != null; node = node.pNext)
                {
                    if (predicate(node.pValue))
                        return node.pValue;
                }

                return null;
            }

            [SerializeField]
            private LinkedArrayNode<T> first_;
        }
    }
}
