/*
 * Marks the block as Floor in Start, so code that reads Type in the same frame the component is
 * added still sees the field's earlier value.
 */
using UnityEngine;

public class Floor : BlockBase
{
    void Start()
    {
        Type = BlockType.Floor;
    }

    void Update()
    {
        
    }

}
