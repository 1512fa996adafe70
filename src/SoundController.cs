/*
 * Toggles global audio between muted and full volume and shows the matching button sprite each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundController : MonoBehaviour {

	public Button soundBtn;
	public Sprite mute;
	public Sprite sound;

	void Update ()
	{
		if(AudioListener.volume == 1.0f)
		{
			soundBtn.image.sprite = sound;

		}
		else if(AudioListener.volume == 0f)
		{
			soundBtn.image.sprite = mute;
		}
	}


	public void muteControll()
	{
		// Flips 1 to 0 and 0 to 1; any other volume leaves the sprite unchanged in Update.
		AudioListener.volume = 1.0f - AudioListener.volume;
	}

}
