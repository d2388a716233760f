/*
 * Forwards a UI call to the shared GooglePlayManager login; Start is empty.
 */
using UnityEngine;

public class SettingGoogleLogin : MonoBehaviour {

    void Start () {
		
	}
	
	public void GoogleLogIn()
    {
        
        GooglePlayManager.Singleton.GoogleLogin(); // 서버 연결
    }
}
