/*
 * Places this UI element over a world object every frame, using FrustumPlane.instance to convert
 * the world position into GUI coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowObject : MonoBehaviour {

    public GameObject target;
    public Canvas canvas;
    RectTransform rect;

    void Start()
    {
        rect = GetComponent<RectTransform>();
    }

    public void Target(GameObject newTarget)
    {
        target = newTarget;
    }

    void Update() {

        // With no target the element stays where it last was.
        if(target != null)
        {
            rect.localPosition = FrustumPlane.instance.GetGUICoordinates( target.transform.position );
        }
    }

}
