using UnityEngine;

[System.Serializable]
public class Knot 
{
	public Vector3 position; // Vector3 with local position x, y and z values in it
	/// <summary>
	/// -1 marks the distance as not yet computed.
	/// </summary>
	public float distanceFromStart = -1; // Number to keep track of distance between points
	/// <summary>
	/// Each segment is sampled at 11 subknots.
	/// </summary>
	public CatmullRomSpline.SubKnot[] subKnots = new CatmullRomSpline.SubKnot[11]; // amount of subknots -> so that the path from one point to the next is as smooth as possible with as low computation as possible
	
	public Knot(Vector3 position){
		this.position = position;
	}
	
	public void Invalidate(){
        // Any moved point must call this so the spline length is recomputed.
        distanceFromStart = -1; // so we dont forget to update the length of the spline when we update the points
    }
	
}
