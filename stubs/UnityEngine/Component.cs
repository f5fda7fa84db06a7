// Stand-in for Unity's UnityEngine.Component: a part of a GameObject; lookups and messages go through the GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Every member forwards to the GameObject held in gameObjectRef; while that is null,
	/// gameObject and transform give null and every other member throws NullReferenceException.
	/// </summary>
	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject
		{
			get { return gameObjectRef; }
		}

		public Transform transform
		{
			get { return (object)gameObjectRef == null ? null : gameObjectRef.transform; }
		}

		public string tag
		{
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public HingeJoint hingeJoint
		{
			get { return GetComponent<HingeJoint>(); }
		}

		public T GetComponent<T>()
		{
			return gameObjectRef.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObjectRef.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObjectRef.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObjectRef.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return gameObjectRef.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObjectRef.GetComponentInChildren(type);
		}

		public T GetComponentInParent<T>()
		{
			return gameObjectRef.GetComponentInParent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObjectRef.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObjectRef.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObjectRef.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			gameObjectRef.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObjectRef.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObjectRef.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObjectRef.SendMessage(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName)
		{
			gameObjectRef.SendMessageUpwards(methodName);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			gameObjectRef.SendMessageUpwards(methodName, value);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			gameObjectRef.SendMessageUpwards(methodName, options);
		}

		public void BroadcastMessage(string methodName)
		{
			gameObjectRef.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			gameObjectRef.BroadcastMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			gameObjectRef.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObjectRef.BroadcastMessage(methodName, value, options);
		}
	}
}
