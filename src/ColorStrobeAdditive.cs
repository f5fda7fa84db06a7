/*
 * Flashes a set of UITextures between black and a random color. Update counts down two independent
 * timers: when the strobe timer runs out the lights toggle on or off, and when the color timer
 * runs out a new random color is picked and written to every texture.
 */
using UnityEngine;

public class ColorStrobeAdditive : MonoBehaviour
{
		public UITexture[] additiveLight;
		public float delay = 0f;
		public float colorChangeRate = 0.5f;
		public float strobeRate = 0.1f;
		bool toggleLight = false;
		float strobeTime = 0f;
		float colorTime = 0f;
		Color blackOut = Color.black;
		Color lightColor = Color.white;
		
		private Color GetRandomColor
		{
				get
				{
					Color color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
					return color;
				}
		}
		
		/// <summary>
		/// Both timers start at zero, so the first frame both strobes the lights and picks a color.
		/// After that the strobe fires every strobeRate seconds and the color changes every
		/// colorChangeRate seconds.
		/// </summary>
		void Update()
		{
		
				strobeTime -= Time.deltaTime;
				colorTime -= Time.deltaTime;
			
				if(strobeTime <= 0)
				{
					Strobe();
					strobeTime = strobeRate;
				}
			
				if(colorTime <= 0)
				{
					ColorChange ();
					colorTime = colorChangeRate;
				}		
		}
		
		void ColorChange()
		{
			lightColor = GetRandomColor;

			for(int i = 0; i < additiveLight.Length; i++)
			{
				additiveLight[i].color = lightColor;
			}
		}
		
		void Strobe()
		{
			toggleLight = !toggleLight;

			for(int i = 0; i < additiveLight.Length; i++)
			{
				additiveLight[i].color = (!toggleLight) ? blackOut : lightColor;
			}
		}
}
