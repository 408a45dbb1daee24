/*
 * Keeps the active tutorial notes: CreateNote adds a note, activates it with the player's
 * container and logs it; DestroyNote removes it, deactivates it and logs it.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    /// <summary>
    /// The tutorial notes the player is shown.
    /// </summary>
    public class TutorialNotesSceneManager : LogicManager<ISceneContainer>
    {
        private readonly List<TutorialNoteSO> _notes = new List<TutorialNoteSO>();

        public IReadOnlyList<TutorialNoteSO> Notes => _notes;

        public TutorialNotesSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void CreateNote(TutorialNoteSO p_note)
        {
            _notes.Add(p_note);
            p_note.Activate(Container.Project.Player);
            // The text is read after Activate, so a note can build it from what Activate set up.
            Debug.Log($"Tutorial note: {p_note.GetDisplayText()}");
        }

        public void DestroyNote(TutorialNoteSO p_note)
        {
            // A note not in the list, or already removed, is ignored; the same note created twice
            // needs two removals.
            if (!_notes.Remove(p_note))
            {
                return;
            }

            p_note.Deactivate(Container.Project.Player);
            Debug.Log($"Tutorial note removed: {p_note.GetDisplayText()}");
        }
    }
}
