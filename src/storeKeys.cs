/*
 * Spawns key-ring prefabs under keysRoot at three marker positions: one key, three keys, or six
 * keys in two rows. Each key gets a random SpringPosition strength, and each of its parts a random
 * Rigidbody mass. currentKeys tracks every spawned key so ClearKeys can destroy them. SpawnKeys
 * and OnDisable clear earlier keys and particles first. The DelayedSpawnKeys coroutine adds one
 * middle key after half a second without clearing anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storeKeys : MonoBehaviour {

	public GameObject keyRing;
	public GameObject positionLeft;
	public GameObject positionMiddle;
	public GameObject positionRight;
	public ParticleSystem keyParticles;
	public Transform keysRoot;
	
	private List<GameObject> currentKeys = new List<GameObject>();
	
	private GameObject SpawnKeyInPosition(Vector3 pos, Quaternion rot)
	{
		// AddChild parents a keyRing instance under keysRoot. World position and rotation are then
		// copied from the markers, so the markers may sit anywhere in the hierarchy.
		GameObject tempKey = NGUITools.AddChild(keysRoot.gameObject, keyRing);
		
		tempKey.transform.position = pos;
		tempKey.transform.rotation = rot;
		
		return tempKey;
	}
	
	public void SpawnKeys(int input)
	{
		ClearKeys();
		// Only 1, 2 and 3 pick the smaller layouts. Zero, negative values and anything above 3
		// fall to the last branch.
		if(input == 1) 
		{
			//Middle
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			SpringPosition spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			// Each key gets its own random strength between 4 and 7, so their springs settle at
			// different speeds. Every key prefab needs a SpringPosition child, because the result
			// is used without a check.
			spring.strength = Random.Range(4.0f, 7.0f);

				ChangeKeyMass(tempMiddle);
				
				currentKeys.Add(tempMiddle);		
		}
		else if(input == 2)
		{
			//Left
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);

			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			
			//change mass
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			
			currentKeys.Add(tempLeft);		
			currentKeys.Add(tempMiddle);		
			currentKeys.Add(tempRight);		
			
		}
		else if(input == 3)
		{
			// The row gap is left.y minus 1.05 times middle.y, so its size and sign depend on
			// where the markers sit. For example, both at y 2 give 2 - 2.1 = -0.1, and both at y
			// -2 give +0.1.
			float keyDif = positionLeft.transform.position.y - positionMiddle.transform.position.y * 1.05f;
			
			Vector3 pPosTopLeft = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + keyDif, positionLeft.transform.position.z);
			Vector3 pPosTopMiddle = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + keyDif, positionMiddle.transform.position.z);
			Vector3 pPosTopRight = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + keyDif, positionRight.transform.position.z);
			
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			
			// The second row reuses the base markers' rotations.
			GameObject tempTopLeft = SpawnKeyInPosition(pPosTopLeft, positionLeft.transform.rotation);
			GameObject tempTopMiddle = SpawnKeyInPosition(pPosTopMiddle, positionMiddle.transform.rotation);
			GameObject tempTopRight = SpawnKeyInPosition(pPosTopRight, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			
			spring = (SpringPosition)tempTopLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempTopMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempTopRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			
			//change mass
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempTopLeft);
			ChangeKeyMass(tempTopMiddle);
			ChangeKeyMass(tempTopRight);

			currentKeys.Add(tempLeft);		
			currentKeys.Add(tempMiddle);		
			currentKeys.Add(tempRight);		
			currentKeys.Add(tempTopLeft);		
			currentKeys.Add(tempTopMiddle);		
			currentKeys.Add(tempTopRight);		
			
		}
		else
		{
			// The same six-key layout as input 3.
			float keyDif = positionLeft.transform.position.y - positionMiddle.transform.position.y * 1.05f;
			
			Vector3 pPosTopLeft = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + keyDif, positionLeft.transform.position.z);
			Vector3 pPosTopMiddle = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + keyDif, positionMiddle.transform.position.z);
			Vector3 pPosTopRight = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + keyDif, positionRight.transform.position.z);
			
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			
			GameObject tempTopLeft = SpawnKeyInPosition(pPosTopLeft, positionLeft.transform.rotation);
			GameObject tempTopMiddle = SpawnKeyInPosition(pPosTopMiddle, positionMiddle.transform.rotation);
			GameObject tempTopRight = SpawnKeyInPosition(pPosTopRight, positionRight.transform.rotation);
			
			SpringPosition spring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			
			spring = (SpringPosition)tempTopLeft.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempTopMiddle.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			spring = (SpringPosition)tempTopRight.GetComponentInChildren(typeof(SpringPosition));
			spring.strength = Random.Range(4.0f, 7.0f);
			
			//change mass
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempTopLeft);
			ChangeKeyMass(tempTopMiddle);
			ChangeKeyMass(tempTopRight);

			currentKeys.Add(tempLeft);		
			currentKeys.Add(tempMiddle);		
			currentKeys.Add(tempRight);		
			currentKeys.Add(tempTopLeft);		
			currentKeys.Add(tempTopMiddle);		
			currentKeys.Add(tempTopRight);
			
			// Only this branch plays the particle burst.
			keyParticles.Play();
		}
	}
	
	public IEnumerator DelayedSpawnKeys()
	{
		// The caller must start this with StartCoroutine. Keys already spawned stay, and the new
		// key joins currentKeys.
		yield return new WaitForSeconds(.5f);
		
		GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
		SpringPosition spring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
		spring.strength = Random.Range(4.0f, 7.0f);

			ChangeKeyMass(tempMiddle);
			currentKeys.Add(tempMiddle);	
		
	}
	
	public void ChangeKeyMass(GameObject k)
	{
		// Takes the children into an array first, then loops over them.
		Transform[] children = new Transform[k.transform.childCount];
		
		for(int i = 0; i < children.Length; i++)
		{
			children[i] = k.transform.GetChild(i);
		}

		foreach(Transform t in children)
		{
			// Every child except the one named "Ring" must carry a Rigidbody, and it gets a mass
			// between 0.5 and 1.0.
			if(t.name != "Ring")
			{
					Rigidbody body = (Rigidbody) t.GetComponent(typeof(Rigidbody));
				
					body.mass = Random.Range(.5f, 1.0f);
				
			}
		}
	}
	
	public void ClearKeys()
	{
		// Stop and then Clear also remove particles already emitted.
		keyParticles.Stop();
		keyParticles.Clear();
		
		foreach(GameObject key in currentKeys)
		{
			// Destroy takes effect at the end of the frame, so keys respawned in the same frame
			// briefly coexist with the old ones.
			Destroy(key);
		}
		
		currentKeys.Clear();
	}
	
	void OnDisable()
	{
		// Disabling removes every spawned key, so none remain when the object is re-enabled.
		ClearKeys();
	}
}
