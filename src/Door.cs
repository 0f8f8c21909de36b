/*
 * A door block. Open turns on its Animator and turns off its BoxCollider2D, so 2D overlap checks
 * such as CheckAround stop finding it.
 */
using System;
using UnityEngine;

public class Door : BlockBase
{
    private BoxCollider2D box;
    private Animator ani;
    private void Awake()
    {
        box = GetComponent<BoxCollider2D>();
        ani = GetComponent<Animator>();
        Type = BlockType.Door;
    }

    public void Open()
    {
        ani.enabled = true;
        box.enabled = false;
    }
}
