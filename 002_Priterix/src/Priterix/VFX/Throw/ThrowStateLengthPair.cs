/*
 * Serializable pair of an Animator state name and the base throw length that ThrowEffect scales by
 * its length multiplier.
 */
using System;

using Valrarel;

namespace Priterix.VFX.Throw
{
    [Serializable]
    public class ThrowStateLengthPair : Pair<string, float>
    {
        public ThrowStateLengthPair(string state_name, float default_length) : base(state_name, default_length)
        {

        }
    }
}
