using UnityEngine;

/// <summary>
/// Holds only nested delegate types; an instance carries no state.
/// </summary>
public class CallbackExtend
{
    public CallbackExtend()
    {
    }

    // Delegate
    // 参数为0 的回调函数
    public delegate void ActionEndDo();

    // 参数只有一个为long 的回调函数
    public delegate void FinishParam(long key);
}
