// Stand-in for UnityEngine (Unity engine): Camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private bool mOrthographic;
        [SerializeField] private float mOrthographicSize = 5f;

        public bool orthographic
        {
            get { return mOrthographic; }
            set { mOrthographic = value; }
        }

        public float orthographicSize
        {
            get { return mOrthographicSize; }
            set { mOrthographicSize = value; }
        }
    }
}
