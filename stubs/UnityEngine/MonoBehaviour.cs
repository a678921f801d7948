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
            MethodInfo method = null;
            for (System.Type type = GetType(); type != null && method == null; type = type.BaseType)
            {
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == methodName && candidate.GetParameters().Length == 0
                        && typeof(IEnumerator).IsAssignableFrom(candidate.ReturnType))
                    {
                        method = candidate;
                        break;
                    }
                }
            }
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Coroutines.ReportInactive(this);
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, null);
            return Coroutines.Start(this, routine, methodName);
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
