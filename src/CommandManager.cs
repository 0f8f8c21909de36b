/*
 * A single eagerly created manager holding a LIFO stack of edit commands. UnDo pops the newest
 * command and reverts it, and does nothing when the stack is empty. A popped command is discarded,
 * not kept for redo.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 步长管理类
/// </summary>
public class CommandManager
{

    public Stack<CommandBase> unDoStack;
    public CommandManager()
    {
        unDoStack = new Stack<CommandBase>();
    }
    public static CommandManager Instance = new CommandManager();
    /// <summary>
    /// 添加步长
    /// </summary>
    /// <param name="cmd"></param>
    public void AddCommand(CommandBase cmd)
    {
        unDoStack.Push(cmd);
    }
    /// <summary>
    /// 撤销命令
    /// </summary>
    public void UnDo()
    {
        if (unDoStack.Count == 0)
        {
            return;
        }
        CommandBase cmdBase = unDoStack.Pop();
        cmdBase.UnDo();
    }
}
