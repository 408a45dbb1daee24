using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The managers of the loaded scene.
    /// </summary>
    public interface ISceneContainer : IElementContainer
    {
        ProjectContainer Project { get; }

        /// <summary>
        /// Instantiates the prefab, installs its object in this scene and returns its element of type T.
        /// </summary>
        T InstantiatePrefabForManager<T>(GameObject p_prefab);
    }
}
