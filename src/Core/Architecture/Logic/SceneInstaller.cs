/*
 * Builds everything at Awake in a fixed order. First the project container, its databases and its
 * coroutine runner; then the scene container and its managers; then the player's object; then
 * every other ObjectInstaller in the scene. Scene managers exist before any object is installed,
 * so object managers can look them up while they are constructed or initialized.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Audio.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Management.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Save.Logic;
using ElleLia.VF.Tutorial.Notes.Logic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// When the scene starts: builds the project and scene managers, then installs the player's object and
    /// every other object of the scene.
    /// </summary>
    public class SceneInstaller : MonoBehaviour
    {
        [SerializeField]
        private ScriptableObject[] _databases = null;
        [SerializeField]
        private ObjectInstaller _player = null;
        [SerializeField]
        private InputAction _largeResourceDrop = null;
        [SerializeField]
        private InputAction _move = null;

        public ISceneContainer Container { get; private set; }

        private void Awake()
        {
            ProjectContainer project = new ProjectContainer();
            foreach (ScriptableObject database in _databases)
            {
                project.Databases.AddElement(database);
            }
            // Every coroutine started through the project manager runs on this behaviour.
            _ = new CoroutinesProjectManager(project, this);

            Container = new SceneContainer(project);
            _ = new SceneAudioManager(Container);
            _ = new InputSceneManager(Container, new GameplayInputLayout(_largeResourceDrop, _move));
            _ = new InteractionSceneManager(Container);
            _ = new NotificationSceneManager(Container);
            _ = new TutorialNotesSceneManager(Container);
            _ = new SaveSceneManager(Container);

            // Player is assigned only after the install, so project.Player is still null while the
            // player's own installers and InitializeElement calls run.
            _player.Install(Container);
            project.Player = _player.Container;

            foreach (ObjectInstaller installer in FindObjectsOfType<ObjectInstaller>())
            {
                // This skips the player, which is already installed; installing it again would
                // give it a fresh container.
                if (installer != _player)
                {
                    installer.Install(Container);
                }
            }
        }
    }
}
