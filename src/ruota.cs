/*
 * Spins the object about its z axis at 200 degrees per second.
 */
using UnityEngine;

public class ruota : MonoBehaviour {

	void Update () {
		 transform.Rotate(0,0,-200*Time.deltaTime);
	}
}
