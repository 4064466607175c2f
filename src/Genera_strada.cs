/*
 * Each road segment spawns the next one lunghezza further along z, a single time, once the car is
 * within 1000 units. Afterwards it destroys itself when the car has passed it.
 */
using UnityEngine;

public class Genera_strada : MonoBehaviour {
	public static GameObject strada;
	public static float lunghezza;

	private bool libero = true;
	void FixedUpdate () {


		if(libero){
			if(transform.position.z - auto.pos.z < 1000){


				GameObject obj = (GameObject) Instantiate (strada,transform.position + new Vector3(0,0,lunghezza), strada.transform.rotation);
				// Keeps the prefab name instead of Unity's (Clone) suffix.
				obj.name = strada.name;
				obj.transform.parent = transform.parent;

				
				libero = false;
			}
			
		}
		else if(!libero){
			// For example, with lunghezza 300 and a segment at z 0, the segment is destroyed once
			// auto.pos.z exceeds 200.
			if(auto.pos.z > transform.position.z + lunghezza/1.5f){
				Destroy(gameObject);
			}
			
		}
		
	}
	

}
