using UnityEngine;

/// <summary>
/// Marks this block as a wall; it adds no behaviour of its own.
/// </summary>
public class Wall : BlockBase
{

    // Start is called before the first frame update
    void Start()
    {
        Type = BlockType.Wall;

    }


}
