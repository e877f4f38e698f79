/*
 * Parameterless predicate shape reporting whether a tutorial objective is done.
 */
using UnityEngine;

namespace Priterix.UI
{
    public delegate bool TutorialObjectiveDoneCheck();
}
