using System;

/// <summary>
/// Fixed wire length of a message field, read by PokerUtil.XConvert: for a string the number of
/// bytes (UTF-8, zero padded), for an array the number of elements.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MyAttribute : Attribute
{
    public int Size;

    public MyAttribute(int size)
    {
        Size = size;
    }
}
