/*
 * A player that moves one grid cell per step. It subscribes its four move methods to MyEvent in
 * Start and unsubscribes them in OnDestroy. Move accepts a target cell only inside the map and on
 * a Floor cell of mapArr, then asks Physics2D what occupies that cell: a Bucket is pushed through
 * its own Move, a Door uses up a key if one is held, a key tag lets the player pass, and anything
 * else blocks. IsMove refuses input until the 0.25 s tween ends, and the tween's completion
 * handles winning, key pickup and enemy contact.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerController : BlockBase
{
    /// <summary>
    /// True while a step tween runs; it is set before the tween starts and cleared in the tween's
    /// completion callback.
    /// </summary>
    public bool IsMove = false;
    // Start is called before the first frame update
    void Start()
    {
        Type = BlockType.Player;
        AddEvents();
    }


    public void AddEvents()
    {
        MyEvent.upAction += MoveUp;
        MyEvent.downAction += MoveDown;
        MyEvent.rightAction += MoveRight;
        MyEvent.leftAction += MoveLeft;
    }

    /// <summary>
    /// Handlers on the static MyEvent actions outlive this object unless removed, so OnDestroy
    /// unsubscribes each one.
    /// </summary>
    public void RemoveEvents()
    {
        MyEvent.upAction -= MoveUp;
        MyEvent.downAction -= MoveDown;
        MyEvent.rightAction -= MoveRight;
        MyEvent.leftAction -= MoveLeft;
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }

    public void MoveRight()
    {
        Move(Direction.Right);
    }

    public void MoveLeft()
    {
        Move(Direction.Left);
    }

    public void MoveUp()
    {
        Move(Direction.Up);
    }

    public void MoveDown()
    {
        Move(Direction.Down);
    }



    public override bool Move(Direction dir)
    {

        // Works on copies so RowIndex and ColIndex change only when the move is accepted; rows
        // decrease upward, so Up from row 3 targets row 2.
        int tempRowIndex = RowIndex;
        int tempColIndex = ColIndex;

        switch (dir)
        {
            case Direction.Up:
                tempRowIndex--;
                break;
            case Direction.Down:
                tempRowIndex++;
                break;
            case Direction.Left:
                // Left and Right mirror the sprite through the X scale: -1 faces left, 1 faces
                // right.
                transform.localScale = new Vector3(-1, 1, 1);
                tempColIndex--;
                break;
            case Direction.Right:
                transform.localScale = new Vector3(1, 1, 1);
                tempColIndex++;
                break;
            default:
                break;
        }

        // A press during a running tween returns false here; otherwise the flag is set even if the
        // move is then refused, and the tween below still runs to clear it.
        if (IsMove) return false;
        IsMove = true;
        // IsOverMap is tested first because the && short-circuit keeps an out-of-range index away
        // from mapArr; any cell type other than Floor refuses the move.
        if (!MapManager.Instance.IsOverMap(tempRowIndex, tempColIndex) && MapManager.Instance.mapArr[tempRowIndex, tempColIndex].Type == BlockType.Floor)
        {
            bool isMove = true;
            // Probes the neighbouring cell in dir for a collider on the given mask; null means the
            // cell is empty and the step is allowed.
            Collider2D block = CheckAround(dir, 512);
            //检查碰撞
            if (block != null)
            {
                BlockBase blockBase = block.GetComponent<BlockBase>();
                //如果是桶
                if (blockBase is Bucket)
                {
                    // The bucket moves first; if it cannot, the player stays on its current cell.
                    if (blockBase.Move(dir) == false)
                    {
                        isMove = false;
                    }
                }
                else if (blockBase is Door)
                {
                    // A door always blocks this step; if at least one key is held, the door is
                    // opened, one key is spent and the HUD counter is refreshed.
                    isMove = false;
                    if (RoleManager.Instance.KeyCount > 0)
                    {
                        (blockBase as Door).Open();
                        RoleManager.Instance.KeyCount--;
                        UIManager.Instance.GetUI<MainUI>("MainUI").UpdateKeyCountTxt();
                    }

                }
                else if (block.transform.CompareTag("key"))
                {
                    // Keys do not block; they are collected in the tween callback once the player
                    // lands on them.
                    isMove = true;
                }
                else
                {
                    isMove = false;
                }


            }

            if (isMove)
            {
                RowIndex = tempRowIndex;
                ColIndex = tempColIndex;
            }
        }

        // Cells are 0.64 units apart and rows grow downward, so row 2, column 3 sits at (1.92,
        // -1.28). Taken after the step, so a refused move tweens back to the current cell.
        Vector3 pos = new Vector3(ColIndex * 0.64f, -RowIndex * 0.64f, 0);

        // The completion handler runs after every accepted press, including a refused step, and
        // clears IsMove first.
        transform.DOMove(pos, 0.25f).onComplete = () =>
        {

            IsMove = false;
            // A win requires this object name and exactly two colliders on the checked mask at the
            // landing point.
            if (this.gameObject.name == "white(Clone)" && Physics2D.OverlapPointAll(transform.position, 256).Length == 2)
            {
                UIManager.Instance.ShowUI<WinUI>("WinUI");
                return;
            }
            // A second overlap test at the landing point, on another mask, finds a key or an
            // enemy; only one collider is returned.
            Collider2D check = Physics2D.OverlapPoint(transform.position, 4608);
            if (check != null)
            {
                if (check.transform.CompareTag("key"))
                {
                    //播放钥匙音效
                    AudioManager.Instance.PlayEffect("coin1");
                    RoleManager.Instance.KeyCount++;
                    UIManager.Instance.GetUI<MainUI>("MainUI")?.UpdateKeyCountTxt();
                    //释放钥匙
                    GameObject.Destroy(check.gameObject);
                }
                else if (check.transform.CompareTag("enemy"))
                {
                    // On enemy contact MyEvent.Clear runs, the player scales to zero over 0.2 s,
                    // and after a further 0.5 s LossUI opens; the hit effect spawns at once and is
                    // destroyed after 0.25 s.
                    MyEvent.Clear();
                    Sequence seq = DOTween.Sequence();
                    seq.Append(this.transform.DOScale(0, 0.2f));
                    seq.AppendInterval(0.5f);
                    seq.AppendCallback(() =>
                    {
                        UIManager.Instance.ShowUI<LossUI>("LossUI");

                    });
                    SimpleFactory.CreateEffect("hitEffect", transform.position, 0.25f);
                }
            }
        };

        // True means the press was taken, not that the player moved; a refused step still returns
        // true.
        return true;
    }
}
