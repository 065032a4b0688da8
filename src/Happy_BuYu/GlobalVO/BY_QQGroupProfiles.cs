/*
 * Exposes the config's group description strings as a static list; ParseConfig stores the data's
 * list reference, not a copy, and returns true.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Data;
using Sdk;
using Utilities;

namespace Happy_BuYu.GlobalVO
{
    public class BY_QQGroupProfiles
    {
        public static List<string> m_lisQQGroupDes = new List<string>();
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_lisQQGroupDes = data.m_lisQQGroupDes;
            return true;
        }
    }
}
