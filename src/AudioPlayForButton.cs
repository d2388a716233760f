/*
 * Plays the clip named AudioName when PlayAudio is called, and also on enable when Type is 1.
 */
using UnityEngine;

public class AudioPlayForButton : MonoBehaviour {
    public string AudioName;
	public int Type;
    public void PlayAudio() {
        AudioController.Play(AudioName);
    }
	void OnEnable(){
		if(Type==1){
			 AudioController.Play(AudioName);
		}
	}
}
