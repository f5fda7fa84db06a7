using UnityEngine;

/// <summary>
/// Trigger the play of a button sound through the SlotsSound Singleton
/// </summary>
[AddComponentMenu("SuperLuckyCasino/UI/Sound/Button Sound (Super Lucky Casino)")]
public class ButtonSounds : MonoBehaviour 
{
	/// <summary>
	/// The sound to play, check SlotsSounds inspector to set each sound effect
	/// </summary>
	public enum SoundType
	{
		Default,
		Back,
		Close
	}
	public SoundType sound = SoundType.Default;	
	
	/// <summary>
	/// The trigger. (From NGUI). The event that will cause the sound to play
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnClick;
	
	/// <summary>
	/// Retrieves the audio clip from SlotsSound based on the SlotsSound.SoundType that has been set on this ButtonSound
	/// </summary>
	private AudioClip audioClip
	{
		get 
		{ 
			if (SlotsSounds.Instance)
			{
				switch (sound)
				{
					case SoundType.Default:
						return SlotsSounds.Instance.general.buttonClick;
					case SoundType.Back:
						return SlotsSounds.Instance.general.buttonBackClick;
					case SoundType.Close:
						return SlotsSounds.Instance.general.popupClose;
				}
			}
			
			return null;
		} 
	}
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut)
			{
				NGUITools.PlaySound(audioClip, 1f, 1f);
			}
		}		
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease)
			{
				NGUITools.PlaySound(audioClip, 1f, 1f);
			}
		}
	}
	
	void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			NGUITools.PlaySound(audioClip, 1f, 1f);
		}
	}	
}
