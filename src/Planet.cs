/*
 * Sets up and moves one planet the player can land on. Start sizes the collider, visual child and
 * atmosphere from radius; for scrolling planets it also picks a random direction and places the
 * planet just off the side it enters from. Update slides it sideways, wraps it while scrolling,
 * slows it to a stop once hit, destroys it below the view while the player isn't dead, and enables
 * its collider once inside the view. A hit from the flying player is reported to Game.
 */
using UnityEngine;

/// <summary>
/// Setup script
/// </summary>
[SelectionBase]
public class Planet : MonoBehaviour {
    public bool disabled;
    public float radius = 1.5f;

    private Collider2D col;
    public Color color;

    public bool scrolling = true;
    public float scrollingSpeed = 1.7f;

    private GameObject atmospherePrefab;

    private float visibleRadiusMultiplier = 1.2f;

    private void Start() {
        atmospherePrefab = Resources.Load<GameObject>("Prefabs/Core Game/Atmosphere");

        if (!scrolling) {
            scrollingSpeed = 0;
        } else {
            // Adds up to 0.2 of random speed minus 0.01, then flips direction half the time; e.g.
            // 1.7 becomes 1.69–1.89.
            scrollingSpeed = (scrollingSpeed + UnityEngine.Random.value * 0.2f) - 0.01f;
            if (UnityEngine.Random.value > 0.5) {
                scrollingSpeed *= -1;
            }
            Vector3 pos = transform.position;
            Rect viewport = FrustumPlane.instance.GetCameraView();
            // Starts one radius beyond the edge the planet moves away from; a positive speed
            // starts it left of the view.
            pos.x = viewport.center.x + (viewport.width * -0.5f) * Mathf.Sign(scrollingSpeed);
            pos.x -= Mathf.Sign(scrollingSpeed) * radius;
            transform.position = pos;
        }

        col = GetComponent<Collider2D>();

        CircleCollider2D circleCollider = GetComponent<CircleCollider2D>();
        circleCollider.radius = radius;

        Transform visual = null;
        if (transform.childCount > 0) {
            visual = transform.GetChild(0);
        }

        if (visual != null) {
            // The visual child is scaled to half the radius, e.g. radius 1.5 gives 0.75.
            visual.localScale = Vector3.one * 0.5f * radius;
        }

        GameObject atmosphere = Instantiate(atmospherePrefab, transform.position, Quaternion.identity);
        atmosphere.transform.localScale = Vector3.one * radius;
        atmosphere.transform.parent = transform;
    }

    public void Disable() {
        disabled = true;
    }

    void Update() {
        // Planets below the view are destroyed unless the player is dead.
        if (transform.position.y < FrustumPlane.instance.GetCameraViewPlanet().yMin && Game.instance.playerMode != Game.PlayerMode.dead) {
            Destroy(gameObject);
        }

        if (scrolling) {
            WrapX();
        } else {
            // After a hit, the speed decays toward zero at a rate of 3 per second.
            scrollingSpeed += (0 - scrollingSpeed) * 3 * Time.deltaTime;
        }
        // Outside the left and right view edges the planet moves 1.5 times faster, so it comes
        // into view sooner.
        if (FrustumPlane.instance.OutOfBoundsLR(transform.position)) {
            transform.position += Vector3.right * scrollingSpeed * Time.deltaTime * 1.5f;
        } else {
            transform.position += Vector3.right * scrollingSpeed * Time.deltaTime;
        }

        // The collider turns on only inside the view, so a planet entering from the side can't be
        // hit early; once the planet is disabled the collider stays off.
        if (disabled) {
            col.enabled = false;
        } else if (!FrustumPlane.instance.OutOfBounds(transform.position)) {
            col.enabled = true;
        }
    }

    public void WrapX() {
        Rect viewport = FrustumPlane.instance.GetCameraView();
        // The radius scaled by 1.2 keeps the planet fully out of sight before it jumps. A jump of
        // the view width plus two such radii lands it just off the opposite edge.
        float actualRadius = radius * visibleRadiusMultiplier;

        if (Mathf.Sign(scrollingSpeed) == -1) {
            if (transform.position.x + actualRadius < viewport.xMin) {
                transform.position = transform.position + ((actualRadius * 2) + FrustumPlane.instance.GetCameraView().width) * Vector3.right;
            }
        } else {
            if (transform.position.x - actualRadius > viewport.xMax) {
                transform.position = transform.position - ((actualRadius * 2) + FrustumPlane.instance.GetCameraView().width) * Vector3.right;
            }
        }
    }

    public void SetHue(float h) {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            renderers[i].material.SetFloat("_Hue", h);
        }
    }

    private void OnTriggerEnter2D(Collider2D c) {
        // Only a flying player counts; after a hit the planet stops scrolling and its collider
        // stays off.
        if (Game.instance.playerMode != Game.PlayerMode.flying)
            return;

        if (!c.CompareTag("Player"))
            return;

        Game.instance.PlayerHitPlanet(gameObject);
        scrolling = false;
        col.enabled = false;
        disabled = true;
    }

    public void DebugClick() {
        Game.instance.PlayerHitPlanet(gameObject);
        scrolling = false;
        col.enabled = false;
        disabled = true;
    }
}
