/*
 * Waits waitTimeLoad seconds after Awake, then loads the "Main" scene and calls
 * talralixad.showOtherInsert1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenHandler : MonoBehaviour {

    public float waitTimeLoad;
    private float tempTime;
    private bool isWaitTime;

    private void Awake(){
        tempTime = waitTimeLoad + Time.time;
        isWaitTime = true;
    }

    private void Update(){
        // Clearing isWaitTime first stops later frames from loading the scene again.
        if(isWaitTime && tempTime < Time.time){
            isWaitTime = false;
            LoadMainScene();
        }
    }

    private void LoadMainScene(){
        SceneManager.LoadScene("Main");
        
        talralixad.showOtherInsert1();
    }
}
