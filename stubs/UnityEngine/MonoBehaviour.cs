// Stand-in for UnityEngine's MonoBehaviour (no engine here): lifecycle state and coroutines; the Engine sends the messages.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Awake has been sent.</summary>
        internal bool Awoken { get; set; }

        /// <summary>OnEnable has been sent and OnDisable not since: the behaviour is live.</summary>
        internal bool Live { get; set; }

        /// <summary>Start has been sent.</summary>
        internal bool Started { get; set; }

        /// <summary>Added during a scene build: Awake/OnEnable wait until the builder returns.</summary>
        internal bool Deferred { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        /// <summary>Runs the named parameterless IEnumerator method (any visibility) as a coroutine that StopCoroutine(name) can stop.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Messages.FindMethod(GetType(), methodName, null);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }
    }
}
