// Stand-in for UnityEngine.Events (UnityEvent, UnityAction): a listener list that Invoke calls in order.
// On Instantiate the listeners follow the clone (IStandInClone), as Unity's serialised wiring does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent : IStandInClone
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            // A listener added or removed while invoking takes effect from the next Invoke.
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        public object CloneWith(Func<object, object> remap)
        {
            var clone = (UnityEvent)MemberwiseClone();
            clone.listeners = listeners.ConvertAll(call => (UnityAction)remap(call));
            return clone;
        }
    }
}
