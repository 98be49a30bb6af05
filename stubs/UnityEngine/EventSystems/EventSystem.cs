// Stand-in for UnityEngine.EventSystems.EventSystem: the enabled event systems, the first being current; no input is polled.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
        }

        protected override void OnEnable() { s_EventSystems.Add(this); }
        protected override void OnDisable() { s_EventSystems.Remove(this); }
    }
}
