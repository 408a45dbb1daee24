/*
 * Holds one game object's managers, along with that object and the scene container it was
 * installed into, both fixed at construction.
 */
using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    public class ObjectContainer : ElementContainer, IObjectContainer
    {
        public GameObject GameObject { get; }
        public ISceneContainer Scene { get; }

        public ObjectContainer(GameObject p_gameObject, ISceneContainer p_scene)
        {
            GameObject = p_gameObject;
            Scene = p_scene;
        }
    }
}
