/*
 * Names two camera kinds; MAIN is 0 and GUI is 1.
 */
using UnityEngine;

namespace RalvoRo
{
    public enum eCameraTypes
    {
        MAIN,
        GUI,
    }
}
