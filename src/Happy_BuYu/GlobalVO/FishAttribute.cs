using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Per-fish-type settings: name, gold, tax, sounds, teleport look, facing and the speech
    /// bubbles. Each speech list holds text ids and runs parallel to its rate list (chances in
    /// percent).
    /// </summary>
    [System.Serializable]
    public class FishAttribute
    {
        public int m_iFishType;
        public string m_szName;
        public int m_iGoldNum;              // gold multiple
        public int m_iGoldNumWithoutTax;
        public int m_iRedFishTaxPercent;    // red-packet fish only
        public string m_szHeadCode;
        public string m_szMusicDead;
        public float m_fChuansongOffX;
        public float m_fChuansongScale;
        public int rotation;                // 1: the body turns with the track
        public List<string> m_NotHitSpeakInfoStrNum = new List<string>();
        public List<int> m_rateNoHitSpeak = new List<int>();
        public List<string> m_hitSpeakInfoStrNum = new List<string>();
        public List<int> m_rateHitSpeak = new List<int>();
        public List<string> m_deadSpeakInfoStrNum = new List<string>();
        public List<int> m_rateDeadSpeak = new List<int>();
        public List<string> m_normalSpeakInfoStrNum = new List<string>();
        public List<int> m_rateNormalSpeak = new List<int>();

        public string GetNotHitSpeakInfo(int index)
        {
            return TextLib.GetText(m_NotHitSpeakInfoStrNum[index]);
        }

        public string GetHitSpeakInfo(int index)
        {
            return TextLib.GetText(m_hitSpeakInfoStrNum[index]);
        }

        public string GetDeadSpeakInfo(int index)
        {
            return TextLib.GetText(m_deadSpeakInfoStrNum[index]);
        }

        public string GetNormalSpeakInfo(int index)
        {
            return TextLib.GetText(m_normalSpeakInfoStrNum[index]);
        }
    }
}
