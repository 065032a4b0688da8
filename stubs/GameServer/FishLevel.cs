// Stand-in for the game's servers: the level (toll gate) a table plays, read from the client's
// own level data (Resources/BY/Game/fishData: the fish of the level by frame, the tracks they
// swim) and fish table (fishCof.xml: each fish type's gold multiple), so the server knows which
// fish swims at a frame and what catching it pays.
using System;
using System.Collections.Generic;
using System.IO;
using Utilities;

namespace GameServer
{
    public class FishLevel
    {
        /// <summary> One fish of the level: it enters at iFrame and swims iFrames frames along its track. </summary>
        public class Fish
        {
            public int iMainID;
            public int iFishType;
            public int iTrackID;
            public int iFrame;
            public int iFrames;
            public bool bCycle;
        }

        /// <summary> The level the tables play (FishTollGateUtil's id) </summary>
        public const int LEVEL_ID = 1;

        public readonly List<Fish> m_lisFish = new List<Fish>();
        private readonly Dictionary<int, int> m_dicMultiple = new Dictionary<int, int>();
        /// <summary> Track id -> its frames </summary>
        private readonly Dictionary<int, int> m_dicTrackFrames;

        /// <summary> Frames from the level's start until its last fish has swum off </summary>
        public int Length { get; private set; }

        public FishLevel(string assetsDir)
        {
            string dir = Path.Combine(assetsDir, "Resources/BY/Game/fishData");
            Dictionary<int, int> trackFrames = new Dictionary<int, int>();
            foreach (KeyValuePair<int, string> line in Lines(Path.Combine(dir, "track.txt")))
            {
                trackFrames[line.Key] = line.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length;
            }
            m_dicTrackFrames = trackFrames;
            foreach (KeyValuePair<int, string> line in Lines(Path.Combine(dir, "tollGate.txt")))
            {
                if (line.Key != LEVEL_ID)
                {
                    continue;
                }
                foreach (string entry in line.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] v = entry.Split(',');
                    Fish fish = new Fish
                    {
                        iFrame = int.Parse(v[0]),
                        iMainID = int.Parse(v[1]),
                        iFishType = int.Parse(v[2]),
                        iTrackID = int.Parse(v[3]),
                        bCycle = v.Length > 4 && v[4].Trim() == "1",
                    };
                    trackFrames.TryGetValue(fish.iTrackID, out fish.iFrames);
                    m_lisFish.Add(fish);
                    Length = Math.Max(Length, fish.iFrame + fish.iFrames);
                }
            }

            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/fishCof.xml")));
            for (int i = 1; i <= 200; i++)
            {
                string row = reader.GetString("info", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(row))
                {
                    string[] v = row.Split('\t');
                    m_dicMultiple[int.Parse(v[0])] = int.Parse(v[2]);
                }
            }
        }

        /// <summary> "id|data" lines of a level data file. </summary>
        private static IEnumerable<KeyValuePair<int, string>> Lines(string path)
        {
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int at = line.IndexOf('|');
                if (at > 0)
                {
                    yield return new KeyValuePair<int, string>(int.Parse(line.Substring(0, at)), line.Substring(at + 1));
                }
            }
        }

        /// <summary> The fish of that main id swimming at the frame, or null. </summary>
        public Fish Swimming(int iMainID, int iFrame)
        {
            Fish fish = m_lisFish.Find(f => f.iMainID == iMainID);
            return fish != null && fish.iFrame <= iFrame && iFrame < fish.iFrame + fish.iFrames ? fish : null;
        }

        /// <summary> Frames a fish takes along the track, 0 for no such track. </summary>
        public int TrackFrames(int iTrackID)
        {
            int iFrames;
            return m_dicTrackFrames.TryGetValue(iTrackID, out iFrames) ? iFrames : 0;
        }

        /// <summary> Gold a catch of the fish type pays per bet point. </summary>
        public int Multiple(int iFishType)
        {
            int iMultiple;
            return m_dicMultiple.TryGetValue(iFishType, out iMultiple) ? iMultiple : 0;
        }
    }
}
