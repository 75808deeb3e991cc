/*
 * Declares a parameterless, int-returning delegate type visible only inside its assembly.
 */
using UnityEngine;

namespace UnityEngine.iOS {
    internal delegate int internalCall();
}
