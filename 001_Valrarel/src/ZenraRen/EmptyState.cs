/*
 * A State subclass that adds no members and inherits everything from State.
 */
using UnityEngine;

namespace ZenraRen
{
    public class EmptyState : State
    {
    }
}
