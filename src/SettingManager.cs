/*
 * Toggles the Bg and SFX audio categories between muted and full volume, and saves cloud data each
 * time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
        SaveCloudData();
    }
	
	public void switchBg(){
		// Any volume above 0, such as 0.5, mutes the category; only a volume of 0 is restored to
		// 1.
		if(AudioController.GetCategoryVolume("Bg") > 0f){
			AudioController.SetCategoryVolume("Bg",0f);
		}else{
			AudioController.SetCategoryVolume("Bg",1f);
		}
	}
	public void switchSfx(){
		if(AudioController.GetCategoryVolume("SFX") > 0f){
			AudioController.SetCategoryVolume("SFX",0f);
		}else{
			AudioController.SetCategoryVolume("SFX",1f);
		}
	}
    public void SaveCloudData() {
        PlayerSave.SaveCloudData(true);

    }

    public void LoadCloudData() {
        PlayerSave.FireBaseCloudLoad();
    }
}
