// Stand-in for the game's servers: one table of the fishing room, its four seats and who sits
// there, and the level the table plays.
using System;

namespace GameServer
{
    public class FishTable
    {
        /// <summary> One seat: the user on it and the user's links to the game and the fish child server. </summary>
        public class Seat
        {
            public FishTable m_table;
            /// <summary> Seat number at the table, 0..3 (the client's cTableNumExtra) </summary>
            public int m_iPos;
            public User m_user;
            public TcpFrameServer.Connection m_main;
            /// <summary> The fish child link, once the user logged in there </summary>
            public TcpFrameServer.Connection m_child;
            /// <summary> Where the player's cannon shows (0..3), -1 until the player chose the seat </summary>
            public int m_iDisplayPos = -1;
            /// <summary> The bet the player fires with </summary>
            public int m_iBet = 1;
            /// <summary> Bullets flying (shot id -> bet they were paid with) </summary>
            public System.Collections.Generic.Dictionary<int, int> m_dicShots = new System.Collections.Generic.Dictionary<int, int>();
            /// <summary> An ice prop used: the freeze shot it fires is due </summary>
            public bool m_bFreezeDue;
            /// <summary> N-bombs thrown whose blast the player has not reported yet (bet they go off with) </summary>
            public System.Collections.Generic.Queue<int> m_queBombs = new System.Collections.Generic.Queue<int>();
            /// <summary> When the player's shots spent its last gold, MinValue while it has gold </summary>
            public DateTime m_dtBroke = DateTime.MinValue;
        }

        /// <summary> The listed server the table is of (LoginApi's order) </summary>
        public readonly int m_iServer;
        /// <summary> Table number, counted from 1 (the client's m_iTableNum) </summary>
        public readonly int m_iTableNum;
        public readonly Seat[] m_seats = new Seat[FishRooms.SEAT_NUM];

        /// <summary> When the table's level started: its frames count from here </summary>
        public DateTime m_dtLevelStart = DateTime.UtcNow;
        /// <summary> Fish of the running level caught already (main ids) </summary>
        public readonly System.Collections.Generic.HashSet<int> m_setCaught = new System.Collections.Generic.HashSet<int>();
        /// <summary> The boss the server sent into the running level (the level's data doesn't hold it), if any </summary>
        public readonly System.Collections.Generic.List<FishLevel.Fish> m_lisBoss = new System.Collections.Generic.List<FishLevel.Fish>();

        public FishTable(int iServer, int iTableNum)
        {
            m_iServer = iServer;
            m_iTableNum = iTableNum;
        }

        /// <summary> When a newcomer's guide paused the level, MinValue while it runs </summary>
        public DateTime m_dtPaused = DateTime.MinValue;

        /// <summary> The level's current logic frame (50 ms each); it stands still while the level is paused. </summary>
        public int Frame()
        {
            DateTime now = m_dtPaused != DateTime.MinValue ? m_dtPaused : DateTime.UtcNow;
            return (int)((now - m_dtLevelStart).TotalMilliseconds / FishChildServer.FRAME_MS);
        }

        /// <summary> Pauses the level, or runs it on from the frame it stood at. </summary>
        public void Pause(bool bPause)
        {
            if (bPause && m_dtPaused == DateTime.MinValue)
            {
                m_dtPaused = DateTime.UtcNow;
            }
            else if (!bPause && m_dtPaused != DateTime.MinValue)
            {
                m_dtLevelStart += DateTime.UtcNow - m_dtPaused;
                m_dtPaused = DateTime.MinValue;
            }
        }

        /// <summary> The level starts again: its frames from 0, all its fish back. </summary>
        public void RestartLevel()
        {
            m_dtLevelStart = DateTime.UtcNow;
            m_dtPaused = DateTime.MinValue;
            m_setCaught.Clear();
            m_lisBoss.Clear();
        }

        public int PlayerCount
        {
            get
            {
                int n = 0;
                foreach (Seat seat in m_seats)
                {
                    if (seat != null)
                    {
                        n++;
                    }
                }
                return n;
            }
        }

        /// <summary> Seats the user on the first free seat; null when the table is full. </summary>
        public Seat SitDown(User user, TcpFrameServer.Connection main)
        {
            for (int i = 0; i < m_seats.Length; i++)
            {
                if (m_seats[i] == null)
                {
                    m_seats[i] = new Seat { m_table = this, m_iPos = i, m_user = user, m_main = main };
                    return m_seats[i];
                }
            }
            return null;
        }
    }
}
