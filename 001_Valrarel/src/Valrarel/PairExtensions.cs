/*
 * Looks up a pair by its first item using the default equality comparer. Find returns null on no
 * match, which ContainsPair1 tests for. Since T1 and T2 appear only in the constraint, callers
 * must spell out all three type arguments.
 */
using System;
using System.Collections.Generic;

namespace Valrarel
{
	public static class PairExtensions
	{
		public static bool ContainsPair1<PairType, T1, T2>(this List<PairType> list, T1 pair1) where PairType : Pair<T1, T2>
		{
			return FindWithPair1<PairType, T1, T2>(list, pair1) != null;
		}

		public static PairType FindWithPair1<PairType, T1, T2>(this List<PairType> list, T1 pair1) where PairType : Pair<T1, T2>
		{
			return list.Find((PairType pair)=>{return EqualityComparer<T1>.Default.Equals(pair.pPair1, pair1);});
		}
	}
}
