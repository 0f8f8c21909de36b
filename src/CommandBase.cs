/// <summary>
/// 步长基类
/// </summary>
public abstract class CommandBase
{
    /// <summary>
    /// Undo step. ReDo exists but every command here leaves it empty, so only undo has any effect.
    /// </summary>
    public abstract void ReDo();
    public abstract void UnDo();
}
