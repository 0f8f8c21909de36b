/*
 * A pushable piece. Move steps it one cell in a direction, but only onto a floor cell with nothing
 * on layers 8 or 9 there, and then tweens it to the new position.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Bucket : BlockBase
{
    private void Awake()
    {
        // Set in Awake, so Type is correct as soon as MapManager adds the component.
        Type = BlockType.Bucket;
    }

    /// <summary>
    /// Works out the target cell from the direction. Up lowers the row because rows grow downward
    /// on screen.
    /// </summary>
    public override bool Move(Direction dir)
    {
        int newRow = RowIndex;
        int newCol = ColIndex;
        switch (dir)
        {
            case Direction.Up:
                newRow--;
                break;
            case Direction.Down:
                newRow++;
                break;
            case Direction.Left:
                newCol--;
                break;
            case Direction.Right:
                newCol++;
                break;
        }
        // IsOverMap also returns true for a cell with no Wall or Floor in mapArr, so such cells
        // block the bucket as if they were off the map.
        if (!MapManager.Instance.IsOverMap(newRow, newCol))
        {
            if (MapManager.Instance.mapArr[newRow, newCol].Type == BlockType.Floor)
            {
                // 256 and 512 are the masks for layers 8 and 9 alone. Any collider on either layer
                // in the target cell blocks the move.
                Collider2D layer8Col = CheckAround(dir, 256);
                if (layer8Col)
                {
                    return false;
                }
                Collider2D layer9Col = CheckAround(dir, 512);
                if (layer9Col)
                {
                    return false;
                }
                // The indexes change before the tween starts, so a second move during the 0.23 s
                // animation is computed from the new cell. The bucket is not written into mapArr.
                RowIndex = newRow;
                ColIndex = newCol;
                // Turns grid indexes into a local position. For example, row 3, column 2 gives
                // (1.28, -1.92, 0).
                Vector3 movePos = new Vector3(ColIndex * (0.64f), -RowIndex * (0.64f), 0);
                transform.DOLocalMove(movePos, 0.23f);
                return true;
            }
        }
        return false;
    }
}
