/*
 * Wraps Unity's log calls behind the single static isPrint switch. Each helper builds its text
 * only inside that check, so nothing is formatted or written while logging is off.
 */
using System;
using UnityEngine;

/// <summary>
/// Switchable logging: every print goes to the Unity log only while isPrint is on (set from
/// config.txt "isUseLogout" by GameSet).
/// </summary>
public class CPrint
{
    /// <summary>
    /// Off by default, so until something sets it every method here does nothing.
    /// </summary>
    public static bool isPrint = false;

    public static void printString(string str)
    {
        if (isPrint)
        {
            Debug.Log(str);
        }
    }

    public static void printWarning(string str)
    {
        if (isPrint)
        {
            Debug.LogWarning(str);
        }
    }

    public static void printError(string str)
    {
        if (isPrint)
        {
            Debug.LogError(str);
        }
    }

    /// <summary>
    /// Logs e.ToString(), which carries the exception type, message and stack trace.
    /// </summary>
    public static void printException(Exception e)
    {
        if (isPrint)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Output looks like label (x,y,z) with the three components in order.
    /// </summary>
    public static void printVector3(Vector3 v, string str)
    {
        if (isPrint)
        {
            Debug.Log(str + " (" + v.x + "," + v.y + "," + v.z + ")");
        }
    }

    /// <summary>
    /// A null array prints as label [null]; otherwise the values are comma-joined, e.g. {1,2,3}
    /// prints label [1,2,3].
    /// </summary>
    public static void printArray_int1(int[] arr, string str)
    {
        if (isPrint)
        {
            Debug.Log(str + " [" + (arr == null ? "null" : string.Join(",", arr)) + "]");
        }
    }

    public static void printArray_long1(long[] arr, string str)
    {
        if (isPrint)
        {
            Debug.Log(str + " [" + (arr == null ? "null" : string.Join(",", arr)) + "]");
        }
    }
}
