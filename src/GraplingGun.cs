using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aims a pivot at the cursor, fires a 2D raycast on key press and, on a hit, pulls this object
/// toward the hit point with a spring joint whose length shrinks each physics step until the
/// grapple releases.
/// </summary>
public class GraplingGun : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private Transform root;
    [SerializeField] private Transform rootTip;
    [SerializeField] private LayerMask grappleMask;
    [SerializeField] private KeyCode grappleKey = KeyCode.Mouse0;
    [SerializeField] private float maxDistance = 10f;
    [SerializeField] private float retractSpeed = 1f;
    [SerializeField] private float minDistance = 1f;
    [SerializeField] private List<AudioSource> audioSources;

    private LineRenderer lr;
    private SpringJoint2D joint;
    private bool grappling;
    private Vector3 grapplePoint;
    private AudioSource currentAudioSource;

    void Awake()
    {
        lr = GetComponent<LineRenderer>();
        lr.enabled = false;

        // The joint is created once here and reused, staying disabled until a raycast hits; with
        // auto distance off, its length comes only from ExecuteGrapple and FixedUpdate.
        joint = this.gameObject.AddComponent<SpringJoint2D>();
        joint.enableCollision = true;
        joint.enabled = false;
        joint.autoConfigureDistance = false;
    }

    void Update()
    {
        Aim();

        if (Input.GetKeyDown(grappleKey))
        {
            StartGrapple();
        }

        if (Input.GetKeyUp(grappleKey))
        {
            StopGrapple();
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void LateUpdate()
    {
        DrawRope();
    }

    void FixedUpdate()
    {
        if(joint.enabled)
        {
            // Shortens the rope by retractSpeed units per second; with distance 10, retractSpeed 1
            // and a 0.02 s step, it loses 0.02 per step and reaches minDistance 1 after 9 seconds,
            // which then releases the grapple.
            joint.distance -= Time.fixedDeltaTime * retractSpeed;
            if(joint.distance <= minDistance)
            {
                StopGrapple();
            }
        }
    }

    void Aim()
    {
        Vector3 playerPosition = this.transform.position;
        // Using the negated camera z as screen depth maps the cursor onto the world z = 0 plane
        // when the camera sits at negative z.
        Vector3 aimDir = (cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z)) - playerPosition).normalized;
        // Places the pivot 0.75 units from the player toward the cursor and turns its up axis to
        // face it.
        root.position = playerPosition + aimDir * 0.75f;
        root.up = aimDir;
    }

    void DrawRope()
    {
        if (grappling)
        {
            // Only the start of the line follows the tip each frame; the end stays at the
            // grapplePoint set in StartGrapple.
            lr.SetPosition(0, rootTip.position);
        }
    }

    void StartGrapple()
    {
        grappling = true;
        Vector2 mousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));
        Vector3 playerPosition = transform.position;
        Vector2 dirToGrapple = (mousePos - (Vector2)playerPosition).normalized;

        RaycastHit2D hit = Physics2D.Raycast(playerPosition, dirToGrapple, maxDistance, grappleMask);
        if (hit)
        {
            grapplePoint = hit.point;
            ExecuteGrapple();
        } else
        {
            // On a miss the end point is still computed at full range, but StopGrapple keeps the
            // line hidden.
            grapplePoint = playerPosition + (Vector3)dirToGrapple * maxDistance;
            StopGrapple();
        }
        lr.SetPosition(1, grapplePoint);
    }

    void ExecuteGrapple()
    {
        float distance = Vector3.Distance(transform.position, grapplePoint);

        joint.enabled = true;
        // No connected body is assigned, so the connected anchor is a world-space point.
        joint.autoConfigureConnectedAnchor = false;
        joint.connectedAnchor = grapplePoint;
        joint.distance = distance;
        joint.dampingRatio = 7f;

        lr.enabled = true;

        // The integer Random.Range excludes its upper bound, so any index can be picked; an empty
        // list makes this indexing throw.
        currentAudioSource = audioSources[Random.Range(0, audioSources.Count)];
        currentAudioSource.Play();
    }

    void StopGrapple()
    {
        joint.enabled = false;
        grappling = false;
        lr.enabled = false;

        // A release before any hit leaves no clip to stop.
        if (currentAudioSource != null)
        {
            currentAudioSource.Stop();
        }
    }
}
