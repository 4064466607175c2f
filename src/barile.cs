/*
 * Once the started car comes within 50 units, spins the object and slides it toward negative z at
 * 30 units per second, lowering it until y is 0.7; it freezes while paused or stopped.
 */
using UnityEngine;

public class barile : MonoBehaviour {

	private bool attivato;

	void Start(){
		attivato=false;
	}

	void Update () {

		if (!attivato && Vector3.Distance(transform.position, auto.pos)<50 && auto.partito) {
			attivato=true;
		}
		else if(attivato && !auto.stop && !auto.pausa){

			transform.Rotate(0, 450*Time.deltaTime, 0);
			transform.position-=Vector3.forward*30*Time.deltaTime;

			if(transform.position.y>0.7f){
				transform.position-=Vector3.up*15*Time.deltaTime;
			}
		}
	}
}
