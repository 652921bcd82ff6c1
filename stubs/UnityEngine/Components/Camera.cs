// Stand-in for UnityEngine (Unity engine): Camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
    }
}
