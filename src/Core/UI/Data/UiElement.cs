using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// A UI panel; its references are the components on the objects below it, found by object name.
    /// </summary>
    public class UiElement : MonoBehaviour
    {
        /// <summary>
        /// Null when no object of that name below the panel has such a component.
        /// </summary>
        public T GetReference<T>(string p_name) where T : Component
        {
            return FindReference<T>(transform, p_name);
        }

        private static T FindReference<T>(Transform p_parent, string p_name) where T : Component
        {
            for (int i = 0; i < p_parent.childCount; i++)
            {
                Transform child = p_parent.GetChild(i);
                T reference = child.name == p_name ? child.GetComponent<T>() : FindReference<T>(child, p_name);
                if (reference != null)
                {
                    return reference;
                }
            }

            return null;
        }
    }
}
