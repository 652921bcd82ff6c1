// Stand-in for UnityEngine (Unity engine): Animator (no animation runs here).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity sets the named trigger parameter.
        /// </summary>
        public void SetTrigger(string aName)
        {
        }
    }
}
