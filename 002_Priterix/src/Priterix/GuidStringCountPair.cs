/*
 * Serializable pairing of a GUID string with an integer count, built on the Pair base.
 */
#pragma warning disable 0067, 0168
#region Using Directive

using Valrarel;
using System;

#endregion

namespace Priterix
{
    [Serializable]
    public class GuidStringCountPair : Pair<string, int>
    {
        public GuidStringCountPair( string guid_string, int count ) : base( guid_string, count ) {}
    }
}
