/*
 * Posts Wwise events on a given game object for the scene; it keeps no state of its own.
 */
using AK.Wwise;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Audio.Logic
{
    public class SceneAudioManager : LogicManager<ISceneContainer>, ISceneAudioManager
    {
        public SceneAudioManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void Post(AK.Wwise.Event p_event, GameObject p_gameObject)
        {
            p_event.Post(p_gameObject);
        }

        public void PostAndSwitch(AK.Wwise.Event p_event, Switch p_switch, GameObject p_gameObject)
        {
            // The switch is set before posting, so the event already sees this object's switch
            // value when it starts.
            p_switch.SetValue(p_gameObject);
            p_event.Post(p_gameObject);
        }
    }
}
