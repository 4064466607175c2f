using UnityEngine;

public class muovi_berline : MonoBehaviour {

	float fattore=0.75f;
	void Start(){
		fattore=0.75f;
	}

	void Update () {

		if(!auto.stop && !auto.pausa){

			//auto e camion vanno più veloci man mano che il tempo passa
			if(auto.velocita>50){
				// Speed is converted as km/h to m/s (divided by 3600, times 1000) and then scaled
				// by 4; e.g. 60 gives 16.7*4 = 66.7 units/s, before applying fattore.
				transform.position+=Vector3.forward*((auto.velocita/60/60*1000)*4)*Time.deltaTime*fattore;
			}
			else{
				transform.position+=Vector3.forward*(50f/60f/60f*1000f*4)*Time.deltaTime;
			}

			if(auto.partito){
				// fattore drops by 0.0025 per second and is clamped at 0.1, so traffic slowly
				// keeps pace with a faster car.
				fattore-=0.0025f*Time.deltaTime;
			}
		}

		if(fattore<0.1f){
			fattore=0.1f;
		}

	}
}
