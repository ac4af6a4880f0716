/*
 * Moves the object along the trail's spline at a set speed. It tracks the distance travelled,
 * faces along the tangent, sets the trail's maxLength to the length still ahead and plays Walk or
 * Idle.
 */
using UnityEngine;
 
public class Player : MonoBehaviour
{
    public float                    speed;
    public SplineTrailRenderer      trailReference;
    public Animation anim;
 
    private float                distance;
    private Vector3             lastPosition;
 
 
    // Init
    void Start()
    {
        lastPosition = transform.position;
    }
 
 
    // Update is called once per frame
    void Update()
    {
        float length = trailReference.spline.Length();
        // For example, a length of 10 keeps the distance between 0 and 9.9.
        distance = Mathf.Clamp(distance + speed*Time.deltaTime, 0.0f, length-0.1f);
 
 
        // Limit Length:
        trailReference.maxLength = Mathf.Max(length - distance,0);
 
 
        // Find Position/Direction at distance:
        Vector3 direction = trailReference.spline.FindTangentFromDistance(distance);
        Vector3 position = trailReference.spline.FindPositionFromDistance(distance);
 
 
        // Only Move if we are on the spline:
        if(direction!=Vector3.zero)
        {
	        if(anim != null)
	        {
		        // Idle plays when the position did not change since the last move, such as at
		        // speed 0 or at the end clamp. Walk plays otherwise.
		        if(lastPosition == position)
		        {
					anim.CrossFade("Idle");
		        }
		        else
		        {
					anim.CrossFade("Walk");
		        }
	        }
            transform.forward = direction;
            // lastPosition is updated only here, so it holds the last position reached with a
            // non-zero tangent.
            transform.position = lastPosition = position;
        }
    }
}
