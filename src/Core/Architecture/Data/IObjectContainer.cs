using UnityEngine;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The managers of one object in a scene.
    /// </summary>
    public interface IObjectContainer : IElementContainer
    {
        GameObject GameObject { get; }
        ISceneContainer Scene { get; }
    }
}
