using UnityEngine;

public class elimina_patterns : MonoBehaviour {

	private float lunghezza;

	void Start(){
		// The box collider depth is used as the object's length, so this object needs a
		// BoxCollider.
		lunghezza=GetComponent<BoxCollider>().size.z;
	}

	void FixedUpdate () {
		
		//se la posizione Z dell'ostacolo è minore di quella di auto di tot distrugge gli ostacoli
		if(auto.pos.z-(transform.position.z+lunghezza/2)>100){
			Destroy(gameObject);
		}
	}
}
