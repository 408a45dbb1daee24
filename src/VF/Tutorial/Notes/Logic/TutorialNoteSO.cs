using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using UnityEngine;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    /// <summary>
    /// A hint shown to the player until it is destroyed; its text is Format unless a note builds its own.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Tutorial/Tutorial Note", fileName = "Tutorial_Note")]
    public class TutorialNoteSO : ScriptableObject
    {
        [SerializeField]
        private string _format = "";

        protected IInputSceneManager _inputSceneManager = null;
        private TutorialNotesSceneManager _notesManager = null;

        public string Format => _format;

        public virtual void Activate(IObjectContainer p_playerContainer)
        {
            _inputSceneManager = p_playerContainer.Scene.GetElement<IInputSceneManager>(true);
            _notesManager = p_playerContainer.Scene.GetElement<TutorialNotesSceneManager>(true);
        }

        public virtual void Deactivate(IObjectContainer p_playerContainer)
        {
        }

        /// <summary>
        /// Removes the note from the player's notes.
        /// </summary>
        public void Destroy()
        {
            _notesManager.DestroyNote(this);
        }

        public virtual string GetDisplayText()
        {
            return Format;
        }
    }
}
