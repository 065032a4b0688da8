using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Happy_BuYu.UITool
{
    /// <summary>
    /// Attaches panel scripts to panel prefabs by class name.
    /// </summary>
    public class BY_UIReflection
    {
        private const string TAG = "BY_UIReflection ";

        /// <summary>
        /// Every panel whose object is named after a class of namespace ns gets that class; a
        /// panel already holding it keeps the one it has. Returns the scripts, in panel order.
        /// </summary>
        public static List<Component> UIViewAddScript(UIPanel[] panels, string ns)
        {
            List<Component> lisComponents = new List<Component>();
            if (panels == null)
            {
                return lisComponents;
            }
            for (int i = 0; i < panels.Length; i++)
            {
                if (panels[i] == null)
                {
                    continue;
                }
                string className = panels[i].gameObject.name.Replace("(Clone)", string.Empty);
                Type type = GetComponentType(string.IsNullOrEmpty(ns) ? className : ns + "." + className);
                if (type == null)
                {
                    continue;
                }
                lisComponents.Add(AddScript(panels[i].gameObject, type));
            }
            return lisComponents;
        }

        /// <summary>
        /// Adds the class named className (full name, or the bare class name in any namespace) to
        /// the panel's object; null when the panel is null or no such class exists.
        /// </summary>
        public static Component UIViewAddScript(UIPanel panel, string className)
        {
            if (panel == null || string.IsNullOrEmpty(className))
            {
                return null;
            }
            Type type = GetComponentType(className);
            if (type == null)
            {
                CPrint.printError(TAG + "UIViewAddScript() no class " + className);
                return null;
            }
            return AddScript(panel.gameObject, type);
        }

        private static Component AddScript(GameObject go, Type type)
        {
            Component com = go.GetComponent(type);
            if (com == null)
            {
                com = go.AddComponent(type);
            }
            return com;
        }

        private static Type GetComponentType(string className)
        {
            Assembly assembly = typeof(BY_UIReflection).Assembly;
            Type type = assembly.GetType(className);
            if (type != null && typeof(Component).IsAssignableFrom(type))
            {
                return type;
            }
            if (className.Contains("."))
            {
                return null;
            }
            Type[] types = assembly.GetTypes();
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i].Name == className && typeof(Component).IsAssignableFrom(types[i]))
                {
                    return types[i];
                }
            }
            return null;
        }
    }
}
