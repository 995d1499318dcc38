// Stand-in for Unity's Camera: an orthographic camera looking down +z that maps screen pixels to world points.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static Camera _main;
        private Matrix4x4? _projection;

        public bool orthographic = true;
        public float orthographicSize = 5f;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                if (_main != null && _main.isActiveAndEnabled && _main.CompareTag("MainCamera")) return _main;
                _main = null;
                foreach (GameObject go in World.Objects())
                {
                    Camera c = go.CompareTag("MainCamera") ? go.GetComponent<Camera>() : null;
                    if (c != null && c.isActiveAndEnabled) return _main = c;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The ortho projection from size and aspect, until a script sets its own matrix.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (_projection.HasValue) return _projection.Value;
                return new Matrix4x4 { m00 = 1f / (orthographicSize * aspect), m11 = 1f / orthographicSize };
            }
            set { _projection = value; }
        }

        // Result z is the camera's z plus the given distance, as in Unity.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Matrix4x4 m = projectionMatrix;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) / m.m00,
                c.y + (position.y / Screen.height * 2f - 1f) / m.m11, c.z + position.z);
        }

        // Result z is the distance in front of the camera, as in Unity.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Matrix4x4 m = projectionMatrix;
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) * m.m00 + 1f) * 0.5f * Screen.width,
                ((position.y - c.y) * m.m11 + 1f) * 0.5f * Screen.height, position.z - c.z);
        }
    }
}
