using System.Linq;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;
// Cryptographically-Secure PseudoRandom Number Generator
namespace Valrarel.Utilities
{
    public class CSPRNG
    {
        #region Fields
        uint[] _curr_gen_block;
        int _curr_used;
        uint[] _key;
        uint[] _nonce;
        uint _block_number;
        #endregion

        #region Constructors
        public CSPRNG() : this(MakeRandomSeed()) { }
        public CSPRNG(byte[] seed)
        {
            reseed(seed);
        }
        #endregion

        #region Methods
        public static byte[] MakeRandomSeed()
        {
            byte[] seed = new byte[48]; // 48 bytes: 32 key bytes + 12 nonce bytes + 4 block number bytes
            using (RandomNumberGenerator r = new RNGCryptoServiceProvider()) // cryptographically-secure rng
            {
                r.GetBytes(seed);
            }

            return seed;
        }
        public void reseed(byte[] seed)
        {
            _key = ChachaCipher.ExtractKey(seed);
            _nonce = ChachaCipher.ExtractNonce(seed);
            _block_number = ChachaCipher.Slice(seed, 44); // bytes 44-47 are block number (uint32)
            _curr_used = 16; // once we've used all 16 uints in the generated block, we'll generate a new block
        }
        public void reseed()
        {
            reseed(MakeRandomSeed());
        }
        public uint random()
        {
            if (_curr_used >= 16)
            {
                refill();
            }
            return _curr_gen_block[_curr_used++];
        }

        public int random(uint upper_bound)
        {
            uint limit = uint.MaxValue - (uint.MaxValue % upper_bound);
            uint r = random();

            while (r >= limit)
            {
                r = random();
            }
            return (int)(r % upper_bound);
        }

        public int random(int lo_inclusive, int hi_inclusive)
        {
            if (lo_inclusive <= hi_inclusive)
            {
                return random((uint)(hi_inclusive - lo_inclusive + 1)) + lo_inclusive;
            }
            else
            {
                return random((uint)(lo_inclusive - hi_inclusive + 1)) + hi_inclusive;
            }
        }
        public float uniform()
        {
            return (float)(random() / 4294967295D);
        }
        public float uniform_rightopen()
        {
            return (float)(random() / 4294967296D);
        }
        public float uniform(float lo_inclusive, float hi_inclusive)
        {
            if (lo_inclusive <= hi_inclusive)
            {
                return (uniform() * (hi_inclusive - lo_inclusive)) + lo_inclusive; // [lo, hi]
            }
            else
            {
                return (uniform() * (lo_inclusive - hi_inclusive)) + hi_inclusive; // [hi, lo]
            }
        }
        public float uniform_rightopen(float lo_inclusive, float hi_exclusive)
        {
            if (lo_inclusive <= hi_exclusive)
            {
                return (uniform_rightopen() * (hi_exclusive - lo_inclusive)) + lo_inclusive; // [lo, hi)
            }
            else
            {
                return (uniform_rightopen() * (lo_inclusive - hi_exclusive)) + hi_exclusive; // [hi, lo)
            }
        }
        ///<summary>
        ///Samples a vector within a circle, with the x-axis is 0 degrees (towards right), the y-axis is 90 degrees (towards top)).
        ///</summary>
        ///<param name = "start_distance_inclusive"> the minimum distance from the 0 radius center, from [0-1]. Will vary from 0 being at the center to 1 being at the circle.</param>
        ///<param name = "end_distance_inclusive"> the maximum distance from the 0 radius center, from [0-1]. Must be not smaller than start_distance_inclusive. Will vary from 0 being at the center to 1 being at the circle.</param>
        ///<param name = "start_angle_deg_inclusive"> the minimum angle in degrees, from [0-360]. Will start from 0 being at the right in counter clockwise order.</param>
        ///<param name = "end_angle_deg_exclusive"> the maximum angle in degrees, from [0-360], Must be not smaller that start angle. Will start from 0 being at the right in counter clockwise order.</param>
        public Vector2 sampleCircle(float start_distance_inclusive = 0.0f, float end_distance_inclusive = 1.0f,
            float start_angle_deg_inclusive = 0.0f, float end_angle_deg_exclusive = 360.0f)
        {
            float d0 = Mathf.Clamp(Mathf.Min(start_distance_inclusive, end_distance_inclusive), 0.0f, 1.0f);
            float d1 = Mathf.Clamp(Mathf.Max(start_distance_inclusive, end_distance_inclusive), 0.0f, 1.0f);

            float a0_rad = Mathf.Deg2Rad * start_angle_deg_inclusive;
            float a1_rad = Mathf.Deg2Rad * end_angle_deg_exclusive;

            return sampleCircle_Unsafe(d0, d1, a0_rad, a1_rad);
        }

        ///<summary>
        ///Samples a vector within a circle, with the x-axis is 0 degrees (towards right), the y-axis is 90 degrees (towards top)).
        ///</summary>
        ///<param name = "d0"> the minimum distance from the 0 radius center, from [0-1]. Will vary from 0 being at the center to 1 being at the circle.</param>
        ///<param name = "d1"> the maximum distance from the 0 radius center, from [0-1]. Must be not smaller than start_distance_inclusive. Will vary from 0 being at the center to 1 being at the circle.</param>
        ///<param name = "a0_rad"> the minimum angle in radians, from [0-2*pi]. Will start from 0 being at the right in counter clockwise order.</param>
        ///<param name = "a1_rad"> the maximum angle in radians, from [0-2*pi], Must be not smaller that start angle. Will start from 0 being at the right in counter clockwise order.</param>
        public Vector2 sampleCircle_Unsafe(float d0, float d1, float a0_rad, float a1_rad)
        {
            float distance = Mathf.Lerp(d0, d1, Mathf.Sqrt(uniform()));
            float angle = uniform_rightopen(a0_rad, a1_rad);

            return new Vector2(distance * Mathf.Cos(angle), distance * Mathf.Sin(angle));
        }

        void refill()
        {
            _curr_gen_block = ChachaCipher.GenStream(_key, _block_number++, _nonce);
            _curr_used = 0;
        }
        #endregion
    }
}
