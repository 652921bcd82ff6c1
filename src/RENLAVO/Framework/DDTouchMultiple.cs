/*
 * Declares an empty component with no fields or behavior.
 */
using UnityEngine;

namespace RENLAVO {
public class DDTouchMultiple : MonoBehaviour
{
}

} // DD
