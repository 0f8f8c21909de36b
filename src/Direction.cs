/*
 * Four move directions, plus Null, which is zero and the default.
 */
using UnityEngine;

public enum Direction
{
    Null = 0,
    Up = 1,
    Down = 2,
    Left = 3,
    Right = 4
}
