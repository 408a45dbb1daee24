using AK.Wwise;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    /// <summary>
    /// Posts sound events on objects.
    /// </summary>
    public interface ISceneAudioManager
    {
        void Post(AK.Wwise.Event p_event, GameObject p_gameObject);

        /// <summary>
        /// Sets the switch on the object first, so the event plays its variant.
        /// </summary>
        void PostAndSwitch(AK.Wwise.Event p_event, Switch p_switch, GameObject p_gameObject);
    }
}
