// Stand-in for NGUI's UIViewport: keeps the camera and corner settings; moves no camera.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	public bool sizeByWidth = false;
}
