// Stand-in for UnityEngine's Animator (no animation here): parameters are accepted and ignored.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public void Update(float deltaTime)
        {
        }
    }
}
