/*
 * Fire sends methodName to eventReceiver via SendMessage. The serialized argument goes as a float,
 * an int or the raw string, depending on the two flags.
 */
using UnityEngine;

public class GenericMessageScript : MonoBehaviour 
{
    [SerializeField]
    private GameObject eventReceiver = null;
    [SerializeField]
    private SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
    [SerializeField]
    private string methodName = string.Empty;
    [SerializeField]
    private string argumentValue = null;
    [SerializeField]
    private bool argumentIsInt = false;
    [SerializeField]
    private bool argumentIsFloat = false;
    private int iparse = -1;
    private float fparse;
	
	public void Fire()
	{
		// TryParse yields 0 on failure, so a non-numeric value sends 0. If both flags are set, two
		// messages go out, the float first.
		if(argumentIsFloat)
		{
			float.TryParse(argumentValue, out fparse);
			Debug.Log(fparse);
			eventReceiver.SendMessage(methodName, fparse, messageOptions);
		}
		
		if(argumentIsInt)
		{
			int.TryParse(argumentValue, out iparse);
			eventReceiver.SendMessage(methodName, iparse, messageOptions);
		}
		
		if(!argumentIsFloat && !argumentIsInt)
		{
			eventReceiver.SendMessage(methodName, argumentValue, messageOptions);
		}
	}
}
