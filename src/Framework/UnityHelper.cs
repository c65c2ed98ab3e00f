/*
 * An extension that searches a GameObject's descendants depth-first, not the object itself, and
 * returns T from the first node with the given name. It gives null if there is no such node or
 * that node lacks T.
 */
using UnityEngine;

namespace GameFrameWork
{
    public static class UnityHelper
    {
        /// <summary>
        /// 在子孙节点中(深度优先)按名字查找,并返回其上的组件
        /// </summary>
        public static T GetTheChildNodeComponetScripts<T>(this GameObject parent, string childName) where T : Component
        {
            Transform child = FindTheChildNode(parent.transform, childName);
            return child == null ? null : child.GetComponent<T>();
        }

        private static Transform FindTheChildNode(Transform parent, string childName)
        {
            // Each child's subtree is searched before its next sibling, so a deep match under an
            // earlier child beats a later direct child.
            foreach (Transform child in parent)
            {
                if (child.name == childName) return child;
                Transform found = FindTheChildNode(child, childName);
                if (found != null) return found;
            }
            return null;
        }
    }
}
