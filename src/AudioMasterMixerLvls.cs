using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Sets the mixer's exposed "musicVol" and "sfxVol" from the pause menu's sliders.
/// </summary>
public class AudioMasterMixerLvls : MonoBehaviour {

	public AudioMixer masterMixer;

	public void SetMusicLvl(float musicLvl){
		masterMixer.SetFloat("musicVol", musicLvl);
	}

	public void SetSfxLvl(float sfxLvl){
		masterMixer.SetFloat("sfxVol", sfxLvl);
	}
}
