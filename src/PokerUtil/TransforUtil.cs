using UnityEngine;

namespace PokerUtil
{
    /// <summary>
    /// Transform lookups by name.
    /// </summary>
    public class TransforUtil
    {
        /// <summary>
        /// Depth-first search under root (root itself included) for the first transform with this
        /// name; null when there is none.
        /// </summary>
        public static Transform GetBone(string strName, Transform root)
        {
            if (root == null)
            {
                return null;
            }
            if (root.name == strName)
            {
                return root;
            }
            for (int i = 0; i < root.childCount; i++)
            {
                Transform found = GetBone(strName, root.GetChild(i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
