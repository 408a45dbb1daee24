using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Gives its object a container: runs every ObjectContainerInstaller of the object, then initializes the
    /// elements, and disposes them when the object is destroyed.
    /// </summary>
    public class ObjectInstaller : MonoBehaviour
    {
        public ObjectContainer Container { get; private set; }

        public void Install(ISceneContainer p_scene)
        {
            Container = new ObjectContainer(gameObject, p_scene);

            foreach (ObjectContainerInstaller installer in GetComponents<ObjectContainerInstaller>())
            {
                installer.Container = Container;
                installer.Install();
            }

            foreach (object element in Container.Elements)
            {
                (element as IInitializeElement)?.InitializeElement();
            }
        }

        private void OnDestroy()
        {
            if (Container == null)
            {
                return;
            }

            foreach (object element in Container.Elements)
            {
                (element as IDisposeElement)?.DisposeElement();
            }
        }
    }
}
