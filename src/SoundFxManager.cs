using UnityEngine;

/// <summary>
/// Scene singleton holding the shared sound effects and the music of a run.
/// </summary>
public class SoundFxManager : MonoBehaviour {

	public static SoundFxManager instance;
	public AudioSource jumpSound;
	public AudioSource coinCollectSound;
	public AudioSource gameMusic;

	void Awake(){
		instance = this;
	}
}
