/*
 * Declares a callback type that takes the current focus distance as a float and returns a float.
 */
using Beautify.Universal;
using UnityEngine;

namespace Beautify.Universal {
    public delegate float OnBeforeFocusEvent(float currentFocusDistance);
}
