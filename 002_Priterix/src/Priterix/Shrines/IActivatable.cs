/*
 * Internal contract pairing argument-free Activate and Deactivate calls.
 */
using UnityEngine;

namespace Priterix.Shrines
{
    interface IActivatable
    {
        void Activate();
        void Deactivate();
    }
}
