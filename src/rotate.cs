using UnityEngine;

public class rotate : MonoBehaviour
{
	public float rotateSpeed = 1f;

	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(0f, 0f, 1f * Time.deltaTime * this.rotateSpeed);
	}
}
