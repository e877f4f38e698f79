/*
 * One element of LinkedArray: a value fixed at construction and a settable next link that lets the
 * list splice nodes in and out.
 */
using System;
using UnityEngine;

namespace Valrarel
{
	namespace Collection
	{
        [Serializable]
		public class LinkedArrayNode<T>
		{
            public LinkedArrayNode(T value)
            {
                value_ = value;
            }

			public T pValue { get { return value_; } }
			public LinkedArrayNode<T> pNext { get { return next_; } set { next_ = value; } }

            [SerializeField]
            private T value_;

            [SerializeField]
            private LinkedArrayNode<T> next_;
		}
	}
}
