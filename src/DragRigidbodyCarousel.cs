/*
 * Lets the mouse drag a non-kinematic rigidbody by hanging it from a kinematic helper object
 * through a SpringJoint. On a left-button press, Update raycasts against the configured layer,
 * places the helper at the hit, connects the hit body and starts the DragObject coroutine.
 * DragObject moves the helper under the pointer each frame until the button is released, then
 * unhooks the body. A static registry makes sure only one enabled instance runs at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DragRigidbodyCarousel: MonoBehaviour
{	
	public float spring = 50.0f;
	public float distance = 0.2f;
	public bool attachToCenterOfMass = false;
	public GameObject[] objectsToClipRayCast = new GameObject[0];
	public string layerMask = string.Empty;
	public bool forceMaintainScreenY = true;
	public bool simulateMultiCameraRayClipping = false;
	/// <summary>
	/// Holds instance IDs of objectsToClipRayCast in the same order; it stays null when that array
	/// is empty.
	/// </summary>
	private int[] clipRaycastIDs;
	
	/// <summary>
	/// Maps every live instance to the enabled state it had when first registered, so that state
	/// can be restored later.
	/// </summary>
	static public Dictionary<DragRigidbodyCarousel,bool> dragRigidBodyList = new Dictionary<DragRigidbodyCarousel, bool>();
	
	public Action onDrag = ()=>{};
	public Action onStopDrag = ()=>{};
	
	void Awake(){
		if(objectsToClipRayCast.Length > 0)
		{
			clipRaycastIDs = new int[objectsToClipRayCast.Length];
			for(int i = 0; i < objectsToClipRayCast.Length; i++)
				clipRaycastIDs[i] = objectsToClipRayCast[i].GetInstanceID();
		}
	}
	
	void OnEnable(){
		if(!dragRigidBodyList.ContainsKey(this))
			dragRigidBodyList.Add(this, enabled);
		
		// Enabling one instance disables all the others, which leaves a single active dragger.
		foreach(KeyValuePair<DragRigidbodyCarousel,bool> kp in dragRigidBodyList){
			if(kp.Key!=this)
				kp.Key.enabled = false;
		}
	}
		
	void OnDisable(){
		foreach(KeyValuePair<DragRigidbodyCarousel,bool> kp in dragRigidBodyList){
			if(kp.Key!=null && kp.Key!=this )
			{
				// Restores the other instances to their recorded enabled state, not simply to
				// true.
				kp.Key.enabled = kp.Value;
			}
		}
		
		if(springJoint!=null)
		{
			StopAllCoroutines();
			// Destroying the helper drops the joint; it is rebuilt on the next successful press.
			NGUITools.Destroy(springJoint.gameObject);
			springJoint = null;
		}
	}
	
	void OnDestroy(){
		dragRigidBodyList.Remove(this);
	}
	
	// Use this for initialization
	void Start () {
		camera = FindCamera();
		
		// With no mask name given, the layer of this object's root is used as the raycast mask.
		if(layerMask == string.Empty || layerMask == null || layerMask.Length < 1)
			layerMask = LayerMask.LayerToName(base.transform.root.gameObject.layer);
		
		layerMaskVal = LayerMask.GetMask(layerMask);
	}
	
	private bool alreadyRunningCoroutine = false;
	private Camera camera;
	private SpringJoint springJoint;
	private RaycastHit hit = new RaycastHit();
	private int layerMaskVal = 0;
	private bool isHittingCarouselCollider = false;
	
	
	public void Update(){
		
		if(UnityEngine.Input.GetMouseButtonUp(0)){
			onStopDrag();
			return;
		}
		
		if(!UnityEngine.Input.GetMouseButtonDown(0)){
			return;
		}
		
		// A press while a listed interface object is hovered cancels the drag.
		if(simulateMultiCameraRayClipping && clipRaycastIDs != null && clipRaycastIDs.Length > 0 && ClipRaycastWithObject())
		{
			onStopDrag();
			return;
		}
		
		// Clears a coroutine left running after its joint was destroyed, so a new drag can start.
		if(alreadyRunningCoroutine && springJoint == null)
		{
			alreadyRunningCoroutine = false;
			StopCoroutine("DragObject");
		}
		
		if(camera!=null)
		{
			Ray t = camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
			if(!Physics.Raycast(t, out hit, 100000.0f, layerMaskVal)){
				onStopDrag();
				return;
			}	
		}
		
		if(hit.rigidbody==null || hit.rigidbody.isKinematic){
			onStopDrag();
			return;
		}
		
		// Unless the hovered NGUI object carries UICarouselCarouselConvergenceContainer, the press
		// is ignored without calling onStopDrag.
		if(!UICamera.hoveredObject || !UICamera.hoveredObject.GetComponent<UICarouselCarouselConvergenceContainer>())
			return;

		onDrag();
		
		// The helper is created once and then reused; being kinematic, it moves only when its
		// position is set.
		if(!springJoint) {
			GameObject go = new GameObject("Rigidbody dragger");
			Rigidbody body  = go.AddComponent<Rigidbody>();
			springJoint = go.AddComponent<SpringJoint>();
			body.isKinematic  = true;
		}
		
        if (forceMaintainScreenY)
        {			
		    // Keeps the helper at the height of the body's world center of mass rather than at the
		    // hit point.
		    springJoint.transform.position = new Vector3(hit.point.x, hit.transform.TransformPoint(hit.rigidbody.centerOfMass).y, hit.point.z);	
        }
        else
        {
		    springJoint.transform.position = hit.point;
        }	
 		
		if(attachToCenterOfMass) {
			// Converts the body's world center of mass into the helper's local space, because
			// joint anchors are local.
			Vector3 anchor = springJoint.transform.InverseTransformPoint(hit.transform.TransformPoint(hit.rigidbody.centerOfMass));
			springJoint.anchor = anchor;
		} else {				
			springJoint.anchor = Vector3.zero;	
		}	
			
		springJoint.spring = spring;
		springJoint.maxDistance= distance;
		springJoint.connectedBody = hit.rigidbody;
        
        // Passes the center-of-mass height so every later frame of the drag uses the same Y.
        StartCoroutine("DragObject", hit.transform.TransformPoint(hit.rigidbody.centerOfMass).y);
	}
		
	public IEnumerator DragObject (float startY)
	{
		if(springJoint==null) 
			yield break;
		alreadyRunningCoroutine = true;

		isHittingCarouselCollider = false;
		// Runs once per frame for as long as the left button stays held.
		while (UnityEngine.Input.GetMouseButton(0))
		{
			if(camera!=null)
			{
				Ray t = camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
				if(!Physics.Raycast(t, out hit, 100000.0f, layerMaskVal)){
					onStopDrag();
					isHittingCarouselCollider = false;
					yield return null;
				}
				else
				{
					isHittingCarouselCollider = true;
				}
			}
			else
				isHittingCarouselCollider = true;
			
			if(hit.rigidbody==null || hit.rigidbody.isKinematic){
				onStopDrag();
				isHittingCarouselCollider = false;
				yield return null;
			}
			
			if(isHittingCarouselCollider && springJoint!=null) {
		        if (forceMaintainScreenY)
		        {
				    springJoint.transform.position = new Vector3(hit.point.x,startY,hit.point.z);
		        }
		        else
		        {
				    springJoint.transform.position = hit.point;
		        }
			}
			yield return null;
		}
		
		// On release, only the connection is cleared; the helper object is kept for the next
		// press.
		if(springJoint!=null)
			if(springJoint.connectedBody)
				springJoint.connectedBody = null;
		
		alreadyRunningCoroutine = false;
	}
	
	public Camera FindCamera ()
	{
		if (camera != null)
		{
			return camera;
		}

		// Prefers a camera on this object or one of its parents and falls back to Camera.main; the
		// result is cached.
		camera = base.gameObject.GetComponentInParent<Camera>();
		
		if (camera == null)
		{
			camera = Camera.main;
		}	
		
		return camera;
	}
	
	private bool ClipRaycastWithObject()
	{
		if(UICamera.hoveredObject == null)
			return false;
		
		for(int i = 0; i < objectsToClipRayCast.Length; i++)
		{
			// Compares the hovered object's ID with each cached ID taken in Awake.
			if(UICamera.hoveredObject.GetInstanceID() == clipRaycastIDs[i])
				return true;
		}
		return false;
	}
}
