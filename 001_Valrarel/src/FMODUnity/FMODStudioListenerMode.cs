/*
 * Defines listener modes selecting a 3D or 2D physics body.
 */
using UnityEngine;

namespace FMODUnity
{
    public enum FMODStudioListenerMode
    {
        RigidBody3D,
        RigidBody2D
    }
}
