using UnityEngine;
using Prime31;


/// <summary>
/// http://developer.apple.com/library/ios/#DOCUMENTATION/NetworkingInternet/Conceptual/GameKit_Guide/Introduction/Introduction.html#//apple_ref/doc/uid/TP40008304
/// </summary>
public class GameCenterGUIManager : MonoBehaviourGUI
{

}
