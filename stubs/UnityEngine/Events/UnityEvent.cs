// Stand-in for UnityEngine.Events (no inspector here): UnityAction and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        /// <summary>Calls the listeners in the order they were added; an exception is logged (as Unity's event system does) and ends the call.</summary>
        public void Invoke()
        {
            try
            {
                foreach (UnityAction listener in _listeners.ToArray())
                {
                    listener();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            try
            {
                foreach (UnityAction<T0> listener in _listeners.ToArray())
                {
                    listener(arg0);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
