// Stand-in for MovementEffects (MEC, More Effective Coroutines): Timing, the component the delayed calls run on.
using UnityEngine;

namespace MovementEffects
{
    /// <summary>
    /// Empty in this stub, while MEC's Timing runs the coroutines.
    /// </summary>
    public class Timing : MonoBehaviour
    {
    }
}
