/*
 * On each enable, disables this object's Button and turns it back on after two seconds, so it
 * cannot be clicked meanwhile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIFirstWindLevel : MonoBehaviour {



    private void OnEnable()
    {
        StartCoroutine(SetActiveButton());
        gameObject.GetComponent<Button>().enabled = false;
    }

    IEnumerator SetActiveButton(){
        yield return new WaitForSeconds(2f);
        this.gameObject.GetComponent<Button>().enabled = true;
    }
}
