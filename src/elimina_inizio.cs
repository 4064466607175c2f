using UnityEngine;

public class elimina_inizio : MonoBehaviour {

	public float lunghezza;

	void FixedUpdate () {
	
		//se non sei partito detriggera quando l'ultimo inizio è passato per dietro auto
		if(!auto.partendo){

			// Notifies the generator before destroying itself so it can move on to the next intro
			// piece.
			if(transform.position.z-lunghezza>auto.pos.z+50){
				Genera_traffico.eliminando();
				Destroy(gameObject);
			}
		}

		if(auto.partendo){

			// Once driving, pieces more than 100 units behind the car are removed.
			if(auto.pos.z-(transform.position.z+lunghezza/2)>100){
				Destroy(gameObject);
			}
		}
	}
}
