/*
 * Rocks this object's local rotation back and forth between the left and right Euler angles. It
 * turns at speed degrees per second and switches direction each time it reaches an end.
 */
using UnityEngine;

public class sway : MonoBehaviour {
	public float speed 		= 1f;
	private bool playReverse	= false;
	public Vector3 left		= Vector3.zero;
	public Vector3 right		= Vector3.zero;
	
	public Vector2 randomSpeed	= new Vector2( 0.5f, 2f );
	public bool randomizeSeedAndDirection;	
	
	void Start () 
	{
		if ( randomizeSeedAndDirection ) 
		{
			// Random.Range with ints excludes the maximum, so flip is 0 or 1; 0 negates left, and
			// 1 negates right.
			int flip = Random.Range(0,2);
			
			left	= new Vector3( left.x * (flip < 1 ? -1f : 1f), left.y * (flip < 1 ? -1f : 1f), left.z * (flip < 1 ? -1f : 1f) );
			right	= new Vector3( right.x * (flip < 1 ? 1f : -1f), right.y * (flip < 1 ? 1f : -1f), right.z * (flip < 1 ? 1f : -1f) );
			speed	= Random.Range ( randomSpeed.x, randomSpeed.y );
		}
	}

	void Update () 
	{
		if ( !playReverse ) 
		{
			transform.localRotation = Quaternion.RotateTowards( transform.localRotation, Quaternion.Euler(right), speed * Time.deltaTime );
			// Quaternion equality is approximate, so the end is detected once RotateTowards lands
			// on the target.
			if ( transform.localRotation ==  Quaternion.Euler(right) ) 
			{
				playReverse = true;
			}
		}
		else 
		{
			transform.localRotation = Quaternion.RotateTowards( transform.localRotation, Quaternion.Euler(left), speed * Time.deltaTime );
			if ( transform.localRotation ==  Quaternion.Euler(left) ) 
			{
				playReverse = false;
			}
		}
	}
}
