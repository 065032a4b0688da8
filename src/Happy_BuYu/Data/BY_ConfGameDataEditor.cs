/*
 * Builds the config asset in one pass: create an empty BY_ConfGameData, let each loader write its
 * part, then save it at assetPath. Every loader gets its own new ConfFileReader, so no reader
 * state carries over from one file to the next. The direct UnityEditor call means this compiles
 * only where the editor assembly is available.
 */
using UnityEngine;
using Utilities;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Data
{
    /// <summary>
    /// Editor step: builds the GameConfig asset from the config files under
    /// Games_Resource/BY/Common/config through every LoadConfig, each with a fresh reader.
    /// BY_LoadNetConf loads the asset back with Resources.Load("BY/Common/Profiles/GameConfig").
    /// </summary>
    public class BY_ConfGameDataEditor
    {
        private const string TAG = "BY_ConfGameDataEditor ";
        /// <summary>
        /// Lives under Assets/Resources, which is what lets Resources.Load find it at run time by
        /// the path after Resources and without the .asset extension.
        /// </summary>
        public const string assetPath = "Assets/Resources/BY/Common/Profiles/GameConfig.asset";

        public static BY_ConfGameData Build()
        {
            // A fresh instance, so every field starts from its declared default before the loaders
            // run.
            BY_ConfGameData data = ScriptableObject.CreateInstance<BY_ConfGameData>();

            // Loaders run one after another on the same instance; an exception in any of them ends
            // Build before the asset is saved.
            TextLib.LoadConfig(new ConfFileReader(), data);
            PicLib.LoadConfig(new ConfFileReader(), data);
            // PicLib has a second entry point for the Md5 table, called with its own reader.
            PicLib.LoadConfig_Md5(new ConfFileReader(), data);
            MusicLib.LoadConfig(new ConfFileReader(), data);
            Conf_Money.LoadConfig(new ConfFileReader(), data);
            GameSet.LoadConfig(new ConfFileReader(), data);
            UIManager.LoadConfig(new ConfFileReader(), data);
            BY_RoomProfiles.LoadConfig(new ConfFileReader(), data);
            BY_ShopProfiles.LoadConfig(new ConfFileReader(), data);
            BY_PropManage.LoadConfig(new ConfFileReader(), data);
            BY_SpecialGunProfiles.LoadConfig(new ConfFileReader(), data);
            Task.LoadTaskData(new ConfFileReader(), data);
            AO_Data.LoadConfig(new ConfFileReader(), data);
            Happy_BuYu.Lobby.FactionData.LoadConfig(new ConfFileReader(), data);
            EverydayLoginGiftData.LoadConfig(new ConfFileReader(), data);
            BY_VipProfiles.LoadConfig(new ConfFileReader(), data);
            BY_ExchangeProfiles.LoadConfig(new ConfFileReader(), data);
            BY_OperationProfiles.LoadConfig(new ConfFileReader(), data);
            BY_SpeedMatchProfile.LoadConfig(new ConfFileReader(), data);
            Happy_BuYu.Miner.BY_GoldenMinerData.LoadConfig(new ConfFileReader(), data);
            AQ_Data.LoadConfig(new ConfFileReader(), data);
            BY_MatchProfiles.LoadConfig(new ConfFileReader(), data);
            // BY_MatchProfiles likewise loads its award table through a second call.
            BY_MatchProfiles.LoadConfig_Award(new ConfFileReader(), data);
            BY_FishProfiles.LoadConfig(new ConfFileReader(), data);
            BY_SkillProfiles.LoadConfig(new ConfFileReader(), data);
            BY_LotteryProfiles.LoadConfig(new ConfFileReader(), data);

            // Writes the filled instance as an asset; the same object is returned to the caller.
            UnityEditor.AssetDatabase.CreateAsset(data, assetPath);
            Debug.Log(TAG + "Build() " + assetPath);
            return data;
        }
    }
}
