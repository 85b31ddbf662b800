using UnityEngine;

public class cameraController : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Point 10 units behind the target along z, in the target's local space, so the camera
        // stays in front of the 2D scene.
        Vector3 goalPos = target.TransformPoint(new Vector3(0, 0, -10));

        // SmoothDamp keeps velocity between frames; smoothTime is roughly the seconds taken to
        // catch up.
        transform.position = Vector3.SmoothDamp(transform.position, goalPos, ref velocity, smoothTime);
    }
}
