/*
 * Spawns a row of buildings ahead of auto.pos. Each FixedUpdate checks the last placed building.
 * If it is less than 800 units ahead along z, one more building is placed behind it with a random
 * gap, depth and material, and it becomes the reference for the next one.
 */
using UnityEngine;

public class Genera_edifici_destra : MonoBehaviour {
	
	public GameObject edificio;
	private GameObject precedente;
	private float z_precedente;

	public static Material[] materiali;

	private bool primo = true;
	
	// Use this for initialization
	void Awake () {
		// The child named start is the first reference, so the row begins where that child sits.
		precedente = gameObject.transform.FindChild ("start").gameObject;
		primo = true;

	}
	
	void FixedUpdate () {
		float z_prec = precedente.transform.position.z - auto.pos.z;
		if(z_prec < 800){

			int rand1 = Random.Range(0,materiali.Length);
			float misura = Random.Range(4f,80f);
			// The first building always gets a fixed gap of 8.
			if(primo){
				misura = 8;
				primo=false;
			}
			int avanti = Random.Range(7,35);
			// The new building's depth becomes prefab depth + avanti, so its z is prev.z + prev
			// depth/2 + new depth/2 + misura. For example, prev at 100 with depth 20, prefab depth
			// 10, avanti 20 and misura 8 give 133. The new building spans 118 to 148, 8 past the
			// previous end at 110.
			GameObject obj = (GameObject) Instantiate (edificio, 
                                new Vector3 (precedente.transform.position.x,0, precedente.transform.position.z)
				                + new Vector3 (0f, 7.5f, precedente.transform.localScale.z /2 + (avanti+edificio.transform.localScale.z)/2 + misura), 
                                edificio.transform.rotation);
			obj.name = "Edificio";
			obj.transform.parent = gameObject.transform;

			obj.transform.localScale += new Vector3(0,50,avanti);

			// Copying the material lets each building scale its tiling without changing the shared
			// materials.
			Material mat = new Material(materiali[rand1]);
			mat.mainTextureScale = new Vector2(mat.mainTextureScale.x * avanti/edificio.transform.localScale.z , mat.mainTextureScale.y * obj.transform.localScale.y/edificio.transform.localScale.y);
			obj.renderer.material = mat;
			

			precedente = obj;
		}
	}
	
}
