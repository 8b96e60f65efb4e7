/*
 * Eases the camera toward a target plus a fixed offset and publishes two drifting values, MoveX
 * and MoveY, as global shader floats. The drift grows steadily with time and also with camera
 * movement.
 */
using UnityEngine;

public class CameraMotion : MonoBehaviour {

    private GameObject target;
    private float cameraFlywheel;
    private Vector3 cameraOffset = new Vector3(0, 3.7f, -9);
    private float maxSpeedUp = 3;

    private float moveX, moveY;

    private void Update() {
        moveX += Time.deltaTime * 0.05f * 0.25f;
        moveY += Time.deltaTime * 0.055f * 0.25f;

        if (target != null) {
            // The distance to the offset position, capped at maxSpeedUp and doubled, sets the
            // desired speed. Speed drops to it at once but rises smoothly, e.g. toward 6 units per
            // second for a normal target 3 or more units away.
            float d = (target.transform.position - transform.position + cameraOffset).magnitude;

            float clamped = Mathf.Min(d, maxSpeedUp);
            clamped *= 2;
            if (clamped < cameraFlywheel) {
                cameraFlywheel = clamped;
            } else {
                cameraFlywheel += (clamped - cameraFlywheel) * 4 * Time.deltaTime;
            }

            Vector3 origin = transform.position;

            transform.position = Vector3.MoveTowards(
                transform.position,
                target.transform.position + cameraOffset,
                cameraFlywheel * Time.deltaTime
            );

            // Camera movement feeds into the shader drift at 2.5% of its size.
            moveX += (transform.position.x - origin.x) * 0.025f;
            moveY += (transform.position.y - origin.y) * 0.025f;
        }

        Shader.SetGlobalFloat("MoveX", moveX);
        Shader.SetGlobalFloat("MoveY", moveY);
    }

    public void NewTarget(GameObject g) {
        maxSpeedUp = 3;
        target = g;
    }

    public void NewTargetFast(GameObject g) {
        maxSpeedUp = 7;
        target = g;
    }

    /// <summary>
    /// Needs a target to be set first.
    /// </summary>
    public void SeekInstantly() {
        transform.position = target.transform.position + cameraOffset;
    }

}
