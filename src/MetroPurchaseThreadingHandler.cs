/*
 * Empty MonoBehaviour; attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;

public class MetroPurchaseThreadingHandler : MonoBehaviour 
{
}
