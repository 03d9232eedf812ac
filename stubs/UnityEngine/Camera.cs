// Stand-in for Unity's Camera, Canvas and Screen (engine not rebuilt): an orthographic camera mapping world and screen.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("StandardAssets")]

namespace UnityEngine
{
    public static class Screen { public const int width = 1280, height = 720; }

    public sealed class Canvas : Behaviour { public Camera worldCamera { get; set; } }

    // Orthographic: the view is 2 * orthographicSize high, Screen.width / Screen.height times that wide, centred on the camera.
    public sealed class Camera : Behaviour
    {
        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var g in StandIn.AllObjects)
                    if (g.tag == "MainCamera")
                        foreach (var c in g.comps) if (c is Camera cam && cam.Live) return cam;
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5;

        float Half { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
            return new Vector3((v.x / Half + 1) * Screen.width / 2, (v.y / orthographicSize + 1) * Screen.height / 2, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var v = new Vector3((position.x * 2 / Screen.width - 1) * Half, (position.y * 2 / Screen.height - 1) * orthographicSize, position.z);
            return transform.position + Quaternion.Rotate(transform.rotation, v);
        }

        // From the camera plane along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward); }
    }
}
