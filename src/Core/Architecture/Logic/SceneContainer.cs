/*
 * A scene-level container linked to its project; it spawns prefabs and installs each one's object
 * into this scene.
 */
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    public class SceneContainer : ElementContainer, ISceneContainer
    {
        public ProjectContainer Project { get; }

        public SceneContainer(ProjectContainer p_project)
        {
            Project = p_project;
        }

        public T InstantiatePrefabForManager<T>(GameObject p_prefab)
        {
            ObjectInstaller installer = Object.Instantiate(p_prefab).GetComponent<ObjectInstaller>();
            installer.Install(this);

            // This is a required lookup, so it throws when the new object holds no element of type
            // T.
            return installer.Container.GetElement<T>(true);
        }
    }
}
