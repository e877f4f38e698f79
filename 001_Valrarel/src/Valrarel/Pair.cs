/*
 * Serializable mutable pair whose two fields carry MementoField. Clone builds a new pair holding
 * the same two values, so reference-type members are shared with the original. ObjectClone returns
 * the same thing through the non-generic interface.
 */
using UnityEngine;
using Valrarel.Data;

namespace Valrarel
{
	[System.Serializable]
	public class Pair<T1, T2> : IValrarelClonable, IValrarelClonable<Pair<T1, T2>>
	{
		[MementoField]
		[SerializeField] T1 pair1_;
		[MementoField]
		[SerializeField] T2 pair2_;
		
		public Pair(T1 pair1, T2 pair2)
		{
			pair1_ = pair1;
			pair2_ = pair2;
		}

		/// <summary>
		/// Leaves both fields at their defaults.
		/// </summary>
		public Pair()
		{

		}

		public T1 pPair1 {get{return pair1_;} set{pair1_ = value;}}
		public T2 pPair2 {get{return pair2_;} set{pair2_ = value;}}

		#region IValrarelClonable implementation
		public Pair<T1, T2> Clone ()
		{
			return new Pair<T1, T2>(pair1_, pair2_);
		}

		public object ObjectClone ()
		{
			return this.Clone();
		}
		#endregion
		public override string ToString ()
		{
			return "<" + pair1_ + ", " + pair2_ + ">";
		}
	}
}
