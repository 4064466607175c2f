using UnityEngine;

public class Moneta : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Spinning stops while auto.pausa is set. 180*deltaTime gives half a turn per second.
		if(!auto.pausa)
			transform.Rotate(0,180*Time.deltaTime,0);
	}
}
