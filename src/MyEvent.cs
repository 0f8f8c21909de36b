/*
 * Static callbacks for the four directions. Listeners add handlers to the fields, each Execute
 * method invokes its handlers and does nothing when none are attached, and Clear detaches them all
 * at once.
 */
using System;

public class MyEvent 
{
    public static Action upAction;
    public static Action downAction;
    public static Action leftAction;
    public static Action rightAction;
    /// <summary>
    /// 清除事件
    /// </summary>
    public static void Clear()
    {
        // Setting each field to null drops every handler, so listeners must subscribe again after
        // Clear.
        upAction = null;
        downAction = null;
        leftAction = null;
        rightAction = null;
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    public static void ExecuteUpAction()
    {
        upAction?.Invoke();
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    public static void ExecuteDownAction()
    {
        downAction?.Invoke();
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    public static void ExecuteLeftAction()
    {
        leftAction?.Invoke();
    }
    /// <summary>
    /// 执行事件
    /// </summary>
    public static void ExecuteRightAction()
    {
        rightAction?.Invoke();
    }
}
