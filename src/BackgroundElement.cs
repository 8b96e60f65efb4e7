/*
 * Tracks one piece of background scenery from entering at the top of the view to leaving past the
 * bottom. Create places an optional canvas part just above the canvas top and an optional 3D part
 * just above the view at physicalDepth, each shifted sideways by a random fraction of its width.
 * Update shifts the canvas part against the camera's motion, destroys each part once it is below
 * the bottom edge, and destroys the whole object when both parts are gone. Create must run before
 * the first Update, because it sets the camera, the rect and the stored camera position that
 * Update reads.
 */
using UnityEngine;

public class BackgroundElement : MonoBehaviour {

    private Camera cam;
    private Vector3 oldCamPosition;
    private RectTransform rect;
    [Range(0, 1)] public float widthVariation;

    public Color lightColor;

    /// <summary>canvas</summary>
    private float canvasHeight;
    /// <summary>3d world</summary>
    public Vector3 physicalSize;
    private float motionScale = 25;
    public float physicalDepth = 30;

    public GameObject canvasElement;
    public GameObject physicalElement;


    private void Start() {

    }

    private void Update() {
        if (canvasElement != null) {
            // The canvas part moves by the camera's change since last frame times motionScale, in
            // the opposite direction; e.g. the camera rising 0.1 units moves the element 2.5
            // canvas units down.
            rect.anchoredPosition += new Vector2((oldCamPosition.x - cam.transform.position.x) * motionScale, (oldCamPosition.y - cam.transform.position.y) * motionScale);
            oldCamPosition = cam.transform.position;

            // Create puts the element at +(canvasHeight + height) / 2, just above the top, so the
            // mirrored value marks the point where it has fully passed the bottom.
            if (rect.anchoredPosition.y < (-canvasHeight - rect.rect.height) / 2) {
                Destroy(canvasElement);
            }
        }
        if (physicalElement != null) {
            Rect r = FrustumPlane.instance.GetCameraViewDistance(physicalDepth);
            // The 3D part is removed once its centre is half its height below the visible bottom
            // at its depth.
            if (physicalElement.transform.position.y < r.yMin - physicalSize.y * 0.5f) {
                Destroy(physicalElement);
            }
        }

        if (canvasElement == null && physicalElement == null) {
            Destroy(gameObject);
        }
    }

    public void Create(float height, Transform canvasTransform) {
        canvasHeight = height;

        cam = Camera.main;
        oldCamPosition = cam.transform.position;

        if (canvasElement != null) {
            canvasElement.transform.SetParent(canvasTransform);
            rect = canvasElement.GetComponent<RectTransform>();
            rect.localScale = Vector2.one;
            // The x offset is at most ±half the width times widthVariation, and y starts half the
            // element's height above the top edge, so it enters from out of view.
            rect.anchoredPosition3D = new Vector3(
                UnityEngine.Random.Range(-.5f, .5f) * rect.rect.width * widthVariation,
                (canvasHeight / 2) + (rect.rect.height / 2),
                70
            );
        }

        if (physicalElement != null) {
            Rect frust = FrustumPlane.instance.GetCameraViewDistance(physicalDepth);
            physicalElement.transform.position = new Vector3(0, frust.yMax + (physicalSize.y * 0.5f), physicalDepth);
            physicalElement.transform.Translate(UnityEngine.Random.Range(-.5f, .5f) * physicalSize.x * widthVariation, 0, 0, Space.World);
        }
    }

    /// <summary>
    /// 0 when entering at the top, 1 when gone past the bottom
    /// </summary>
    public float Percent() {
        if (canvasElement != null) {
            float w = -rect.anchoredPosition.y;
            float h = rect.rect.height + canvasHeight;

            // At the start y = h/2 and this gives 0; at y = -h/2 it gives 1. E.g. with
            // canvasHeight 1000 and height 200, y = 0 gives 0.5.
            return (w + h / 2) / h;
        }
        if (physicalElement != null) {
            Rect frust = FrustumPlane.instance.GetCameraViewDistance(physicalDepth);
            // Maps y from the top entry position to the bottom exit position.
            return Scale(physicalElement.transform.position.y, frust.yMax + (physicalSize.y * 0.5f), frust.yMin - (physicalSize.y * 0.5f));
        }

        return 0;
    }

    private void OnDrawGizmosSelected() {
        if (physicalElement) {
            Gizmos.DrawWireCube(physicalElement.transform.position, physicalSize);
        }
    }

    /// <summary>
    /// Inverse linear interpolation clamped to 0..1; inHigh may be below inLow, and the result
    /// still rises as input moves toward inHigh.
    /// </summary>
    private float Scale(float input, float inLow, float inHigh) {
        float range = inHigh - inLow;

        return Mathf.Clamp((input - inLow) / range, 0, 1);
    }
}
