/*
 * Uses reflection to create one instance of every type in this class's assembly that implements
 * IGameLogicCommand or IGameLogicMediator and whose namespace contains the given text. Results
 * follow the assembly's type order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PokerCommon.MsgIntercept.Interface;

namespace PokerCommon.Util
{
    public class CommandGetterUtil
    {
        public static List<IGameLogicCommand> GetCommand(String strClassNameSpace)
        {
            List<IGameLogicCommand> lisRet = new List<IGameLogicCommand>();
            Type currentType = typeof(CommandGetterUtil);
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
            // load.
            Type[] types = currentType.Assembly.GetTypes();
            foreach (Type item in types)
            {
                if (item.Namespace == null) continue;
                if (item.GetInterface(typeof(IGameLogicCommand).FullName) == null) continue;
                // This is a substring test, so "Game.Poker" also matches "Game.Poker2.Logic".
                if (!item.Namespace.Contains(strClassNameSpace)) continue;
                // Each match needs a public parameterless constructor and must not be abstract, or
                // CreateInstance throws.
                lisRet.Add((IGameLogicCommand)Activator.CreateInstance(item));
            }
            return lisRet;
        }

        public static List<IGameLogicMediator> GetMediator(string strClassNameSpace)
        {
            List<IGameLogicMediator> lisRet = new List<IGameLogicMediator>();
            Type currentType = typeof(CommandGetterUtil);
            Type[] types = currentType.Assembly.GetTypes();
            foreach (Type item in types)
            {
                if (item.Namespace == null) continue;
                // Matches on the interface's full name.
                if (item.GetInterface(typeof(IGameLogicMediator).FullName) == null) continue;
                if (!item.Namespace.Contains(strClassNameSpace)) continue;
                // Creates a new instance on every call, so repeated calls do not share objects.
                lisRet.Add((IGameLogicMediator)Activator.CreateInstance(item));
            }
            return lisRet;
        }
    }
}
