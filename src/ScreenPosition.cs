/*
 * Nine screen anchor positions, row by row from upper left.
 */
using UnityEngine;

public enum ScreenPosition {
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}
