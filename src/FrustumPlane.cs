/*
 * Computes the rectangle the camera sees on a flat plane, with bounds tests and a canvas mapping
 * built on it. Awake stores this as the shared instance that other objects call through. Sizes
 * follow height = 2·distance·tan(fov/2) and width = height·aspect, centred on the camera's x and
 * y.
 */
using UnityEngine;

public class FrustumPlane : MonoBehaviour {

    private Camera cam;
    public static FrustumPlane instance;

    private void Awake() {
        instance = this;
    }

    private void OnDrawGizmos() {
        Rect r = GetCameraView();
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(r.center, r.size);

        r = GetCameraViewPlanet();
        Gizmos.color = Color.green;
        r.height += 10;
        r.center -= 5 * Vector2.up;
        Gizmos.DrawWireCube(r.center, r.size);
    }

    /// <summary>
    /// True when the point is outside the z = 0 view on either axis; points on the edges count as
    /// inside.
    /// </summary>
    public bool OutOfBounds(Vector2 pos) {
        Rect view = instance.GetCameraView();
        if (pos.x < view.xMin || pos.x > view.xMax)
            return true;
        if (pos.y < view.yMin || pos.y > view.yMax)
            return true;

        return false;
    }

    public bool OutOfBoundsLR(Vector2 pos) {
        Rect view = instance.GetCameraView();
        if (pos.x < view.xMin || pos.x > view.xMax)
            return true;

        return false;
    }

    /// <summary>
    /// Padded by a 0.5 radius, so a point counts as out only once a circle of that size is fully
    /// outside.
    /// </summary>
    public bool OutOfBoundsPlayer(Vector2 pos) {
        float radius = 0.5f;
        Rect view = instance.GetCameraView();
        if (pos.x + radius < view.xMin || pos.x - radius > view.xMax)
            return true;
        if (pos.y + radius < view.yMin || pos.y - radius > view.yMax)
            return true;

        return false;
    }

    public bool OutOfBoundsPlanet(Vector2 pos) {
        Rect r = instance.GetCameraViewPlanet();
        if (pos.x < r.xMin || pos.x > r.xMax)
            return true;

        return false;
    }

    public Rect GetCameraView() {
        if (cam == null)
            cam = GetComponent<Camera>();

        Vector3 target = new Vector3(transform.position.x, transform.position.y, 0);
        // This is the distance to the z = 0 plane, which equals the camera's absolute z.
        float distIntoScreen = (target - transform.position).magnitude;

        float viewHeight = 2.0f * distIntoScreen * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float viewWidth = viewHeight * cam.aspect;
        Vector2 camViewSize = new Vector2(viewWidth, viewHeight);

        return new Rect(target - ((Vector3)camViewSize * 0.5f), camViewSize);
    }

    public Rect GetCameraViewDistance(float distance) {

        // distance is a world z, and subtracting the camera's z gives the depth in front of it;
        // e.g. depth 30 with the camera at z -9 gives 39.
        distance -= transform.position.z;

        if (cam == null)
            cam = GetComponent<Camera>();

        float viewHeight = 2.0f * distance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float viewWidth = viewHeight * cam.aspect;
        Vector2 camViewSize = new Vector2(viewWidth, viewHeight);

        Vector3 target = new Vector3(transform.position.x, transform.position.y, 0);
        return new Rect(target - ((Vector3)camViewSize * 0.5f), camViewSize);
    }

    public Rect GetCameraViewPlanet() {
        Rect c = GetCameraView();
        // Moving the centre by (-2, -2) and then growing the size by 4 widens the rect by 2 on
        // every side.
        c.center -= Vector2.one * 2;
        c.width += 4;
        c.height += 4;

        return c;
    }

    /// <summary>
    /// The offset from the camera is divided by the view size and scaled by GameCanvasUI.size, so a
    /// point on the right edge maps to half that width.
    /// </summary>
    public Vector2 GetGUICoordinates(Vector3 inPos) {
        Vector2 d = new Vector2(inPos.x, inPos.y);
        d -= new Vector2(transform.position.x, transform.position.y);

        d.x /= GetCameraView().size.x;
        d.y /= GetCameraView().size.y;

        d.Scale(GameCanvasUI.size);

        return d;
    }
}
