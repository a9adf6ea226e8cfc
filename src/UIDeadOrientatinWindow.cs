/*
 * Switches among three exclusive panels; the revive panel runs a countdown of timeOfOffer seconds
 * shown rounded in a text field and returns to the base panel when it ends, while DecreaseTimer
 * cuts two seconds off the running offer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class UIDeadOrientatinWindow : MonoBehaviour {

    public GameObject BaseWindow;
    public GameObject ReviveWorAdWindow;
    public GameObject NextlevelWindow;

	public UnityEngine.UI.Text timeOfferView;
	public float timeOfOffer;
    private float startReviveOffer;


    // ----------- Revive Logic ---------- //
    public void ShowRevive(){

        // Calls on an inactive object are ignored, since a coroutine cannot start there; stopping
        // others keeps one countdown running.
        if(!this.gameObject.activeSelf){ return; }
        this.StopAllCoroutines();

        BaseWindow.SetActive(false);
        ReviveWorAdWindow.SetActive(true);
        NextlevelWindow.SetActive(false);

		this.StartCoroutine(StartReviveOffer());
    }

    private IEnumerator StartReviveOffer(){
        startReviveOffer = Time.time + timeOfOffer;

        while (true) {

            yield return null;

            // With timeOfOffer 5 the text counts 5 down to 0; Math.Round rounds halves to even, so
            // 2.5 shows as 2.
            float timer = startReviveOffer - Time.time;

            if (timer < 0) { break; }
            
            timeOfferView.text = Math.Round(timer).ToString();
        
        }

        BaseWindow.SetActive(true);
        ReviveWorAdWindow.SetActive(false);
        yield return null;
	}
    
    public void ShowNextLevelWindow(){
        if (!this.gameObject.activeSelf) { return; }

        BaseWindow.SetActive(false);
        ReviveWorAdWindow.SetActive(false);
        NextlevelWindow.SetActive(true);
    }

    public void ShowBaseWindow(){
        BaseWindow.SetActive(true);
        ReviveWorAdWindow.SetActive(false);
        NextlevelWindow.SetActive(false);
    }

    public void DecreaseTimer(){
        startReviveOffer -= 2f;
    }

}
