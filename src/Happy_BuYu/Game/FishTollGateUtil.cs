using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The fish each level (toll gate) sends in, loaded from the text asset "Game/fishData/tollGate".
    /// One level a line: "tollGateId|frame,mainId,fishType,trackOrScript,cycle;..." where frame is
    /// the logic frame (50 ms) of the level at which the fish appears, fishType 100 is a fish
    /// group whose trackOrScript is a script id (FishScriptUtil), and cycle is 1 for a fish that
    /// loops its track. The random samples and fixed lineups use the same line format.
    /// </summary>
    public class FishTollGateUtil
    {
        private const string TAG = "FishTollGateUtil ";
        public const string TOLLGATE_DATA_PATH = "Game/fishData/tollGate";

        private static Dictionary<int, List<LogicSpeFishCreateInfo>> m_dicTollGate = new Dictionary<int, List<LogicSpeFishCreateInfo>>();

        public static void LoadAllTollGateData()
        {
            m_dicTollGate = LoadCreateInfos(TOLLGATE_DATA_PATH);
        }

        /// <summary>
        /// Fish of a level in frame order, or an empty list for an unknown id.
        /// </summary>
        public static List<LogicSpeFishCreateInfo> GetTollGate(int iTollGateId)
        {
            List<LogicSpeFishCreateInfo> lis = null;
            if (!m_dicTollGate.TryGetValue(iTollGateId, out lis))
            {
                lis = new List<LogicSpeFishCreateInfo>();
            }
            return lis;
        }

        /// <summary>
        /// Reads a fish-creation text asset into id -> creation list, sorted by frame.
        /// </summary>
        public static Dictionary<int, List<LogicSpeFishCreateInfo>> LoadCreateInfos(string strPath)
        {
            Dictionary<int, List<LogicSpeFishCreateInfo>> dic = new Dictionary<int, List<LogicSpeFishCreateInfo>>();
            TextAsset textAsset = AssetUtil.GetAsset(0, strPath) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogWarning(TAG + "no fish data: " + strPath);
                return dic;
            }
            string[] lines = textAsset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                int iSplit = line.IndexOf('|');
                if (iSplit <= 0)
                {
                    continue;
                }
                int iId = int.Parse(line.Substring(0, iSplit));
                List<LogicSpeFishCreateInfo> lis = new List<LogicSpeFishCreateInfo>();
                string[] entries = line.Substring(iSplit + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < entries.Length; j++)
                {
                    string[] values = entries[j].Split(',');
                    LogicSpeFishCreateInfo info = new LogicSpeFishCreateInfo();
                    info.iCreateFrame = int.Parse(values[0]);
                    info.iFishMainID = int.Parse(values[1]);
                    info.iFishType = int.Parse(values[2]);
                    info.iTrackOrScript = int.Parse(values[3]);
                    info.bCycle = values.Length > 4 && values[4].Trim() == "1";
                    lis.Add(info);
                }
                lis.Sort((a, b) => a.iCreateFrame.CompareTo(b.iCreateFrame));
                dic[iId] = lis;
            }
            return dic;
        }
    }
}
