/*
 * Holds per-scene global data: a table item, global params and a player node, each in a dictionary
 * keyed by the loaded scene name. init chooses the concrete types. The accessors read the current
 * scene's entry, so init must run in a scene before they are used there. Player-node access maps
 * "BY_AOSGame" to "BY_Lobby", so those two scenes share one player object. init also records the
 * scene it ran in, which the next init passes to a player node implementing ISyncData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PokerCommon.Model.GlobalData;

// 获取全局数据

namespace PokerCommon.Util
{
    public class GDUtil
    {
        /// <summary>
        /// Keyed by scene name; entries persist across scene changes until init or a Reset method
        /// replaces them.
        /// </summary>
        private static Dictionary<string, FactoryTableItem> _dicTableItem = new Dictionary<string, FactoryTableItem>();
        private static Dictionary<string, FactoryGlobalParams> _dicGlobalParams = new Dictionary<string, FactoryGlobalParams>();
        private static Dictionary<string, FactoryPlayerNode> _dicPlayerNode = new Dictionary<string, FactoryPlayerNode>();
        
        /// <summary>
        /// The concrete player type last chosen by init and used by ResetMyPlay. It is null before
        /// the first init, so ResetMyPlay would throw.
        /// </summary>
        private static Type playerClass = null;
        /// <summary>
        /// Used by ResetTableItem; it is null before the first init.
        /// </summary>
        private static Type tableItemClass = null;
        private static Type globalParamsClass = null;

        /// <summary>
        /// Scene name recorded at the end of the previous init call and passed to SyncData.
        /// </summary>
        private static string _strLastSceneName = string.Empty;

        #region global data
        public static FactoryTableItem tableItem
        {
            get
            {
                string strCurrentLevelName = Application.loadedLevelName;
                // Throws KeyNotFoundException if init has not run for the current scene.
                return _dicTableItem[strCurrentLevelName];
            }
        }
        public static Dictionary<string, FactoryTableItem> tableItemAll
        {
            get
            {
                // Returns the live dictionary, so changes through it affect every accessor.
                return _dicTableItem;
            }

        }        
        public static FactoryGlobalParams globalParams
        {
            get
            {
                string strCurrentLevelName = Application.loadedLevelName;
                return _dicGlobalParams[strCurrentLevelName];
            }
        }
        public static Dictionary<string, FactoryGlobalParams> globalParamsAll
        {
            get
            {
                return _dicGlobalParams;
            }

        }
        public static FactoryPlayerNode myPlay
        {
            get
            {
                string strCurrentLevelName = Application.loadedLevelName;
                // "BY_AOSGame" reads the entry stored under "BY_Lobby".
                if (strCurrentLevelName.Equals("BY_AOSGame"))
                    strCurrentLevelName = "BY_Lobby";

                return _dicPlayerNode[strCurrentLevelName];
            }
            set
            {
                string strCurrentLevelName = Application.loadedLevelName;
                if (strCurrentLevelName.Equals("BY_AOSGame"))
                    strCurrentLevelName = "BY_Lobby";

                _dicPlayerNode[strCurrentLevelName] = value;
            }
        }
        public static Dictionary<string, FactoryPlayerNode> myPlayAll
        {
            get
            {
                return _dicPlayerNode;
            }
        }
        
        public static Type getPlayerType()
        {
            return playerClass;
        }

        //重置该场景下桌子数据
        public static void ResetTableItem()
        {
            string strCurrentLevel = Application.loadedLevelName;
            // Unlike myPlay, this does not map "BY_AOSGame" to "BY_Lobby".
            _dicTableItem[strCurrentLevel] = (FactoryTableItem)Activator.CreateInstance(tableItemClass);
        }

        //重置该场景的个人信息
        public static void ResetMyPlay()
        {
            string strCurrentLevel = Application.loadedLevelName;
            // Keyed like myPlay, so "BY_AOSGame" resets the shared "BY_Lobby" entry.
            if (strCurrentLevel.Equals("BY_AOSGame"))
                strCurrentLevel = "BY_Lobby";
            _dicPlayerNode[strCurrentLevel] = (FactoryPlayerNode)Activator.CreateInstance(playerClass);
        }

        /// <summary>
        /// A null type argument falls back to the base Factory class. With bSaveOtherScreen true,
        /// an existing entry of the same type is kept, so its data survives returning to a scene;
        /// it is replaced only when the requested type differs. With false, every entry is
        /// recreated. Example: two inits in one scene with the same type and true keep the first
        /// instance.
        /// </summary>
        public static void init(Type playerClass, Type tableItemClass, Type globalParamsClass, bool bSaveOtherScreen)
        {
            string strCurrentLevel = Application.loadedLevelName;
            Type tmptableItemClass = null;
            if (null == tableItemClass)
            {
                tmptableItemClass = typeof(FactoryTableItem);
            }
            else
            {
                tmptableItemClass = tableItemClass;
            }
            //根据场景，存储FactoryTableItem
            if (bSaveOtherScreen)
            {
                if (!_dicTableItem.ContainsKey(strCurrentLevel))
                {
                    _dicTableItem[strCurrentLevel] = (FactoryTableItem)Activator.CreateInstance(tmptableItemClass);
                    // The remembered class is set to this scene's class, whether or not an
                    // existing entry is kept.
                    GDUtil.tableItemClass = tmptableItemClass;
                }
                else
                {
                    //切换模块，那么尝试重新实例化
                    if (tmptableItemClass != _dicTableItem[strCurrentLevel].GetType())
                    {
                        _dicTableItem[strCurrentLevel] = (FactoryTableItem)Activator.CreateInstance(tmptableItemClass);
                        GDUtil.tableItemClass = tmptableItemClass;
                    }
                    GDUtil.tableItemClass = tmptableItemClass;
                }
            }
            else
            {
                // Without saving, the table item is always recreated.
                _dicTableItem[strCurrentLevel] = (FactoryTableItem)Activator.CreateInstance(tmptableItemClass);
                GDUtil.tableItemClass = tmptableItemClass;
            }

            Type tmpGlobalParamsClass = null;
            if (null == globalParamsClass)
            {
                tmpGlobalParamsClass = typeof(FactoryGlobalParams);
            }
            else
            {
                tmpGlobalParamsClass = globalParamsClass;
            }
            //根据场景，存储FactoryGlobalParams
            if (bSaveOtherScreen)
            {
                if (!_dicGlobalParams.ContainsKey(strCurrentLevel))
                {
                    _dicGlobalParams[strCurrentLevel] = (FactoryGlobalParams)Activator.CreateInstance(tmpGlobalParamsClass);
                    GDUtil.globalParamsClass = tmpGlobalParamsClass;
                }
                else
                {
                    //切换模块，那么尝试重新实例化
                    if (tmpGlobalParamsClass != _dicGlobalParams[strCurrentLevel].GetType())
                    {
                        // A different requested type replaces the stored instance.
                        _dicGlobalParams[strCurrentLevel] = (FactoryGlobalParams)Activator.CreateInstance(tmpGlobalParamsClass);
                        GDUtil.globalParamsClass = tmpGlobalParamsClass;
                    }
                }
            }
            else
            {
                // Without saving, the global params are always recreated.
                _dicGlobalParams[strCurrentLevel] = (FactoryGlobalParams)Activator.CreateInstance(tmpGlobalParamsClass);
                GDUtil.globalParamsClass = tmpGlobalParamsClass;
            }

            Type tmpPlayerClass = null;
            if (null == playerClass)
            {
                tmpPlayerClass = typeof(FactoryPlayerNode);
            }
            else
            {
                tmpPlayerClass = playerClass;
            }
            //根据场景，存储PlayerNode
            if (bSaveOtherScreen)
            {
                if (!_dicPlayerNode.ContainsKey(strCurrentLevel))
                {
                    _dicPlayerNode[strCurrentLevel] = (FactoryPlayerNode)Activator.CreateInstance(tmpPlayerClass);
                    GDUtil.playerClass = tmpPlayerClass;
                }
                else
                {
                    //切换模块，那么尝试重新实例化
                    if (tmpPlayerClass != _dicPlayerNode[strCurrentLevel].GetType())
                    {
                        // A different requested player type replaces the stored node.
                        _dicPlayerNode[strCurrentLevel] = (FactoryPlayerNode)Activator.CreateInstance(tmpPlayerClass);
                        GDUtil.playerClass = tmpPlayerClass;
                    }
                    GDUtil.playerClass = tmpPlayerClass;
                }
            }
            else
            {
                _dicPlayerNode[strCurrentLevel] = (FactoryPlayerNode)Activator.CreateInstance(tmpPlayerClass);
                GDUtil.playerClass = tmpPlayerClass;
            }

            // The match is by simple interface name, so any interface called ISyncData qualifies.
            if (tmpPlayerClass.GetInterface("ISyncData") != null)
            {
                (_dicPlayerNode[strCurrentLevel] as ISyncData).SyncData(_strLastSceneName);
            }

            // Recorded so the next init can pass this scene's name to SyncData.
            _strLastSceneName = Application.loadedLevelName;
        }

        #endregion
    }
}
