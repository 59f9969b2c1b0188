using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the looping menu music. The first jukebox is kept across scene loads; a copy from a later
/// load of the main menu destroys itself, so the music is never restarted by it.
/// </summary>
public class JukeboxScript : MonoBehaviour
{
	public static JukeboxScript instance;
	
	public AudioSource AudioSourceMenuBackgroundMusic;
	public float MaxBackgroundMusicVolume = 1;
	
	public void Awake ()
	{
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		// The music starts silent; the menus fade it in.
		AudioSourceMenuBackgroundMusic.volume = 0;
	}
	
	public void Play ()
	{
		// Music that is already playing goes on where it is.
		if(!AudioSourceMenuBackgroundMusic.isPlaying) { AudioSourceMenuBackgroundMusic.Play(); }
	}
	
	public void Pause ()
	{
		AudioSourceMenuBackgroundMusic.Pause();
	}
	
	/// <summary>
	/// Raises the volume frame by frame until it reaches MaxBackgroundMusicVolume; from silence it
	/// takes one second.
	/// </summary>
	public IEnumerator FadeMenuBackgroundMusicIn ()
	{
		while(AudioSourceMenuBackgroundMusic.volume < MaxBackgroundMusicVolume)
		{
			AudioSourceMenuBackgroundMusic.volume += MaxBackgroundMusicVolume * Time.deltaTime;
			
			if(AudioSourceMenuBackgroundMusic.volume > MaxBackgroundMusicVolume)
				AudioSourceMenuBackgroundMusic.volume = MaxBackgroundMusicVolume;
			
			yield return null;
		}
	}
}
