// Stand-in for UnityEngine's Animator (no animation here): keeps the parameters it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(name, out value) ? value : 0f;
        }

        /// <summary>Nothing consumes a trigger here, so it stays set: GetBool(name) reads it, as in Unity.</summary>
        public void SetTrigger(string name)
        {
            _bools[name] = true;
        }

        /// <summary>Evaluating the state machine: there is none here.</summary>
        public void Update(float deltaTime)
        {
        }
    }
}
