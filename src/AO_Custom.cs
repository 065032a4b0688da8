/*
 * Builds the playable level list from the config rows and hands the current level to the game.
 * CreateCustomAddList turns each AdvanceOnCustoms row into an AO_Custom. It groups spawn entries
 * that share a time into one FishTeam and sorts the teams by time, and each FishData pulls its
 * stats from AO_Data when it is constructed. The static customIndex selects the level: callers
 * check CheckIsPassAllCustom, then SetCurCustom stores that level in curCustom and preloads its
 * fish models. The score and bullet-cap getters add strengthen bonuses looked up from
 * AO_Param.lvArr_Strengthen, so they reflect the levels at the moment of the call.
 */
using System;
using System.Collections.Generic;

public class AO_Custom
{

	const string TAG = "AO_Custom ";

    /// <summary>
    /// Set only by SetCurCustom and set back to null by Clear.
    /// </summary>
    public static AO_Custom curCustom;

    public static List<AO_Custom> allCustomList = new List<AO_Custom>();

    /// <summary>
    /// Index into allCustomList of the level to play; it may equal Count, which
    /// CheckIsPassAllCustom reports as every level passed.
    /// </summary>
    public static int customIndex = 0;

    public int fishDataIndex;
    public int customNum;
    public int energyAngle;
    public int[][] firstPassAwardArr;
    public int[][] normalPassAwardArr;
    public int showPictureType;
    private int bulletCountMax;

    public int starCount;
    public int tempStarCount;

    public List<FishTeam> fishTeamList = new List<FishTeam>();

    public int GetMaxBulletCount()
    {
        // A cap of zero or less is returned unchanged, with no strengthen bonus added.
        if (bulletCountMax <= 0)
        {
            return bulletCountMax;
        }
        int add = bulletCountMax;

        Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_4;
        // The strengthen enum's integer value minus one picks the level slot in
        // AO_Param.lvArr_Strengthen, and the Type_4 value at that level is added as a flat number
        // of bullets.
        add += (int)Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, AO_Param.lvArr_Strengthen[(int)upType - 1]);

        return add;
    }

    public class FishTeam
    {
        public int time;

        public List<FishData> fishDataList = new List<FishData>();

        public float GetTime()
        {
            // Time is stored in milliseconds, so 2500 gives 2.5 seconds.
            return (time / 1000f);
        }

        public class FishData
        {
            public int fishDataNum;
            public int trackNum;
            public int speed;

            public int num;
            public int fishNum;
            public float modelScale;
            public int score;
            public int hpValue;
            public int dropItemId;
            public int dropItemAmount;
            public int odds;
            public int maxDropAmount;
            public int atkValue;

            public FishData(int fishDataNum, int trackNum, int speed)
            {
                this.fishDataNum = fishDataNum;
                this.trackNum = trackNum;
                this.speed = speed;
                Init();
            }


            /// <summary>
            /// Copies the table row whose num equals fishDataNum; if no row matches, AO_Data logs
            /// an error and returns the first row, so the fish gets that row's stats.
            /// </summary>
            public void Init()
            {
                Happy_BuYu.GlobalVO.AdvanceOnSGameData aog = Happy_BuYu.GlobalVO.AO_Data.GetFishAdvanceOnSGameData(fishDataNum);
                num = aog.num;
                fishNum = aog.fishNum;
                modelScale = aog.modelScale;
                score = aog.score;
                hpValue = aog.hpValue;
                dropItemId = aog.dropItemId;
                dropItemAmount = aog.dropItemAmount;
                odds = aog.odds;
                maxDropAmount = aog.maxDropAmount;
                atkValue = aog.atkValue;
            }

            public int GetScore()
            {
                int add = score;
                Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_3;
                // The Type_3 value is a percentage bonus truncated to int: a score of 200 with a
                // value of 15 adds (int)(200*15/100f)=30 and returns 230.
                add += (int)(score * Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, AO_Param.lvArr_Strengthen[(int)upType - 1]) / 100f);
                return add;
            }

            /// <summary>
            /// 鱼子弹攻击阶段
            /// </summary>
            /// <returns></returns>
            public int GetFishAtkPhase()
            {
                // Phase 0 covers atkValue 2 or less, including negatives; 3 to 5 gives phase 1 and
                // anything above 5 gives phase 2.
                int atkPhase = 0;
                if (atkValue == 3 || atkValue == 4 || atkValue == 5)
                {
                    atkPhase = 1;
                }
                else if (atkValue > 5)
                {
                    atkPhase = 2;
                }
                return atkPhase;
            }

        }

    }

    /// <summary>
    /// Collects each distinct fishNum across all teams once, keeping the order first seen, so the
    /// body load and animation registration happen once per fish type rather than once per spawn.
    /// </summary>
    public void LoadFishBody()
    {
        List<int> loadFishNumList = new List<int>();
        for (int i = 0; i < fishTeamList.Count; i++)
        {
            List<AO_Custom.FishTeam.FishData> fishDataList = fishTeamList[i].fishDataList;
            for (int k = 0; k < fishDataList.Count; k++)
            {
                int fishNnum = fishDataList[k].fishNum;

                bool isHadLoad = false;
                for (int j = 0; j < loadFishNumList.Count; j++)
                {
                    if (fishNnum == loadFishNumList[j])
                    {
                        isHadLoad = true;
                        break;
                    }
                }
                if (isHadLoad == false)
                {
                    loadFishNumList.Add(fishNnum);
                }
            }
        }

        for (int i = 0; i < loadFishNumList.Count; i++)
        {
            int fishNnum = loadFishNumList[i];
            FishManager.self.LoadFishBodyToList(fishNnum);
            Happy_BuYu.Game.AO_FishAnimManage.AddNewFishNum(fishNnum);
        }
    }

    /// <summary>
    /// Rebuilds allCustomList from AO_Data.m_listAdvanceOnCustomsAttri, so AO_Data.ParseConfig must
    /// have run first; the FishData constructors also read AO_Data.
    /// </summary>
    public static void CreateCustomAddList()
    {
        allCustomList = new List<AO_Custom>();
        
        if (allCustomList.Count > 0)
        {
            return;
        }

        int length = Happy_BuYu.GlobalVO.AO_Data.m_listAdvanceOnCustomsAttri.Count;

        for (int i = 0; i < length; i++)
        {
            AO_Custom custom = new AO_Custom();
            // Levels beyond the end of the stored star list keep starCount 0.
            if(i < AO_Param.customStarList.Count)
            {
                custom.starCount = AO_Param.customStarList[i];
            }           

            Happy_BuYu.GlobalVO.AdvanceOnCustoms aoCustoms = Happy_BuYu.GlobalVO.AO_Data.m_listAdvanceOnCustomsAttri[i];
            custom.customNum = aoCustoms.num;
            custom.energyAngle = aoCustoms.energyAngle;
            // Award strings are split into rows on '|' and into numbers on ','.
            custom.firstPassAwardArr = Sdk.Tools.splitStrToIntArr2(aoCustoms.firstPassAwarStr, "|", ",", false);
            custom.normalPassAwardArr = Sdk.Tools.splitStrToIntArr2(aoCustoms.normalPassAwardStr, "|", ",", false);
            custom.showPictureType = aoCustoms.showPictureType;
            custom.bulletCountMax = aoCustoms.bulletCountMax;

            List<int> timeList = aoCustoms.timeList;
            List<int> numList = aoCustoms.numList;
            List<int> trackNumList = aoCustoms.trackNumList;
            List<int> speedList = aoCustoms.speedList;

            // Holds indexes already merged into an earlier team; the outer loop skips them when it
            // reaches them.
            List<int> combineIndexList = new List<int>();

            for (int k = 0; k < timeList.Count; k++)
            {
                bool isCombine = false;
                for (int j = 0; j < combineIndexList.Count; j++)
                {
                    if (k == combineIndexList[j])
                    {
                        isCombine = true;
                        break;
                    }
                }
                if (isCombine)
                {
                    continue;
                }

                int time = timeList[k];
                int fishDataNum = numList[k];
                int trackNum = trackNumList[k];
                int speed = speedList[k];

                FishTeam ft = new FishTeam();
                ft.time = time;
                ft.fishDataList.Add(new FishTeam.FishData(fishDataNum, trackNum, speed));

                // Every later entry with the same time joins this team. Example: times [0,1000,0]
                // give a team at 0 holding entries 0 and 2, then a team at 1000 holding entry 1.
                // The four lists are indexed together, which relies on AdvanceOnCustoms.Init
                // filling them in step.
                for (int j = (k + 1); j < timeList.Count; j++)
                {
                    int nextTime = timeList[j];
                    if (time == nextTime)
                    {
                        fishDataNum = numList[j];
                        trackNum = trackNumList[j];
                        speed = speedList[j];
                        ft.fishDataList.Add(new FishTeam.FishData(fishDataNum, trackNum, speed));
                        combineIndexList.Add(j);
                    }
                }

                custom.fishTeamList.Add(ft);
            }

            // Merging leaves every team with a distinct time, so the comparer never sees two equal
            // times and the sort gives ascending spawn order.
            custom.fishTeamList.Sort(CompareCustom);

            allCustomList.Add(custom);
        }
    }

    public static int CompareCustom(FishTeam team, FishTeam team02)
    {
        if (team.time < team02.time)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public static void SetCurCustom()
    {
        // List indexing throws when customIndex is past the end, so callers check
        // CheckIsPassAllCustom before calling this.
        curCustom = allCustomList[customIndex];
        curCustom.LoadFishBody();
    }

    public static bool CheckIsPassAllCustom()
    {
        return customIndex >= allCustomList.Count;
    }

    public static void Clear()
    {
        curCustom = null;
        customIndex = 0;
        // After Clear, allCustomList stays empty until CreateCustomAddList runs again.
        allCustomList = new List<AO_Custom>();
    }

    

}
