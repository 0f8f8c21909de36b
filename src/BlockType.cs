using UnityEngine;


/// <summary>
/// Null is 0, so a default-initialised value means no block.
/// </summary>
public enum BlockType
{
    Null = 0, 
    Wall = 1, //墙
    Player = 2, //玩家
    Enemy = 3, //怪
    Floor = 4, //地板
    Bucket = 5, //桶
    Door = 6, //门
}
