/*
 * A base component for a piece on the grid. It stores the piece's row, column and BlockType. Move
 * and CanMove return false here, so a plain block never moves. CheckAround looks one cell away
 * with a 2D physics point test.
 */
using System;
using UnityEngine;

public class BlockBase : MonoBehaviour
{
    public int RowIndex;
    public int ColIndex;
    public BlockType Type;
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    public virtual bool Move(Direction dir)
    {
        return false;
    }
    /// <summary>
    /// 检查周围有没有物体
    /// </summary>
    /// <returns></returns>
    public virtual Collider2D CheckAround(Direction dir,int layerMask)
    {
        Vector2 checkPos = Vector2.zero;
        switch (dir)
        {
            case Direction.Up:
                checkPos = Vector2.up;
                break;
            case Direction.Down:
                checkPos = Vector2.down;
                break;
            case Direction.Left:
                checkPos = Vector2.left;
                break;
            case Direction.Right:
                checkPos = Vector2.right;
                break;
        }
        // 0.64 is the cell spacing that MapManager uses for positions. For example, a block at
        // (1.28, -0.64) checking Right tests (1.92, -0.64). A direction outside the four cases
        // leaves the offset at zero and tests the block's own position.
        return Physics2D.OverlapPoint((Vector2)transform.position + (checkPos * (0.64f)),layerMask);
    }
    /// <summary>
    /// 周围的物体是否可以移动
    /// </summary>
    /// <returns></returns>
    public virtual bool CanMove(Direction dir)
    {
        return false;
    }
}
