using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fish tracks, loaded once per fish scene from the text asset "Game/fishData/track".
    /// One track a line: "trackId|x,y;x,y;..." with one point per logic frame (50 ms), in the
    /// fish plane (x across the screen, y along the depth axis). The facing angle of each point
    /// is worked out from the direction to the next point.
    /// </summary>
    public class FishTrackUtil
    {
        private const string TAG = "FishTrackUtil ";
        public const string TRACK_DATA_PATH = "Game/fishData/track";

        private static Dictionary<int, Vector3[]> m_dicTracks = new Dictionary<int, Vector3[]>();

        public static void LoadAllTrackData()
        {
            m_dicTracks.Clear();
            TextAsset textAsset = AssetUtil.GetAsset(0, TRACK_DATA_PATH) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogWarning(TAG + "no track data: " + TRACK_DATA_PATH);
                return;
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
                int iTrackId = int.Parse(line.Substring(0, iSplit));
                string[] points = line.Substring(iSplit + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Vector3[] track = new Vector3[points.Length];
                for (int j = 0; j < points.Length; j++)
                {
                    string[] xy = points[j].Split(',');
                    track[j] = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                }
                // z keeps the facing angle: the y rotation in degrees that turns a fish facing +y
                // towards the next point; the last point keeps the angle of the one before it.
                for (int j = 0; j < track.Length; j++)
                {
                    if (j + 1 < track.Length)
                    {
                        track[j].z = Mathf.Atan2(track[j + 1].x - track[j].x, track[j + 1].y - track[j].y) * Mathf.Rad2Deg;
                    }
                    else if (j > 0)
                    {
                        track[j].z = track[j - 1].z;
                    }
                }
                m_dicTracks[iTrackId] = track;
            }
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "tracks loaded:" + m_dicTracks.Count);
            }
        }

        /// <summary>
        /// Points of a track, or null for an unknown id.
        /// </summary>
        public static Vector3[] GetTrack(int iTrackId)
        {
            Vector3[] track = null;
            m_dicTracks.TryGetValue(iTrackId, out track);
            return track;
        }
    }
}
