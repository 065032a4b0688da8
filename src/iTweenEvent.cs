/*
 * Handles a tween completion parameter given as a '|'-separated string and acts on its first
 * field: leaveIsland opens UI 201, ShowNormalCamera only logs.
 */
using UnityEngine;
using Happy_BuYu.Lobby;
using System;
using Happy_BuYu.GlobalVO;

public class iTweenEvent : MonoBehaviour
{
	private void oncomplete(object param)
	{
        // Null, non-string and empty parameters are ignored.
        if (param == null)
        {
            return;
        }
		string s = param as string;
        if (string.IsNullOrEmpty(s))
        {
            return;
        }

        
        string[] sArr = s.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        if (sArr != null)
        {
            if (sArr[0] == "leaveIsland")
            {
                UIManager.OpenUI("201", null, 0f, 0f);
            }
            else if (sArr[0] == "ShowNormalCamera")
            {
                Debug.Log("摄像机已还原");
            }
			
		}
    }
}
