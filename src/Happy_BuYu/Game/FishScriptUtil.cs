/*
 * Parses the group script asset into a static table that maps each script id to its sub fish, each
 * marked as a group sub fish, and hands those lists out by id. LoadAllScriptData must run before
 * GetScript; until then every lookup yields an empty list. A reload clears the table first, and a
 * repeated id on a later line replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fish group scripts (fish type 100): the sub fish of a group, loaded from the text asset
    /// "Game/fishData/script". One script a line: "scriptId|subId,fishType,trackId,xMov,yMov;..."
    /// where xMov/yMov is the sub fish's fixed offset from its track.
    /// </summary>
    public class FishScriptUtil
    {
        private const string TAG = "FishScriptUtil ";
        public const string SCRIPT_DATA_PATH = "Game/fishData/script";

        private static Dictionary<int, List<FishGeneralInfo>> m_dicScripts = new Dictionary<int, List<FishGeneralInfo>>();

        public static void LoadAllScriptData()
        {
            m_dicScripts.Clear();
            TextAsset textAsset = AssetUtil.GetAsset(0, SCRIPT_DATA_PATH) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogWarning(TAG + "no script data: " + SCRIPT_DATA_PATH);
                return;
            }
            string[] lines = textAsset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                // Trim also drops the '\r' of CRLF line ends.
                string line = lines[i].Trim();
                int iSplit = line.IndexOf('|');
                // Skips lines with no '|' or an empty id before it.
                if (iSplit <= 0)
                {
                    continue;
                }
                // A non-numeric id throws and stops the load, so scripts on earlier lines stay
                // stored and later lines are never read.
                int iScriptId = int.Parse(line.Substring(0, iSplit));
                List<FishGeneralInfo> lis = new List<FishGeneralInfo>();
                string[] entries = line.Substring(iSplit + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < entries.Length; j++)
                {
                    // An entry with fewer than five values throws. For example, "3|0,12,40,1.5,-2"
                    // gives script 3 one sub fish: sub 0, type 12, track 40, offset (1.5, -2).
                    string[] values = entries[j].Split(',');
                    FishGeneralInfo info = new FishGeneralInfo();
                    info.iSubID = int.Parse(values[0]);
                    info.iFishType = int.Parse(values[1]);
                    info.iTrackID = int.Parse(values[2]);
                    // The invariant culture keeps "1.5" reading as one and a half under any
                    // locale.
                    info.iXMov = float.Parse(values[3], CultureInfo.InvariantCulture);
                    info.iYMov = float.Parse(values[4], CultureInfo.InvariantCulture);
                    info.bGroupSubFish = true;
                    lis.Add(info);
                }
                m_dicScripts[iScriptId] = lis;
            }
        }

        /// <summary>
        /// Sub fish of a group script, or an empty list for an unknown id.
        /// </summary>
        public static List<FishGeneralInfo> GetScript(int iScriptId)
        {
            List<FishGeneralInfo> lis = null;
            // A known id returns the stored list itself, so changing it changes the table.
            if (!m_dicScripts.TryGetValue(iScriptId, out lis))
            {
                lis = new List<FishGeneralInfo>();
            }
            return lis;
        }
    }
}
