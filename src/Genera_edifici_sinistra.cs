/*
 * Builds the same kind of spawning chain as the right-hand row, but at a fixed x and y, with gaps
 * of 15 to 75 and 30 to 94 extra depth. Building height depends on auto.partito.
 */
using UnityEngine;

public class Genera_edifici_sinistra : MonoBehaviour {
	
	public GameObject edificio;
	private GameObject precedente;
	private float z_precedente;

	public static Material[] materiali;

	private bool primo = true;
	
	// Use this for initialization
	void Awake () {
		precedente = gameObject.transform.FindChild ("start").gameObject;
		primo = true;
		
	}
	
	void FixedUpdate () {
		float z_prec = precedente.transform.position.z - auto.pos.z;
		if(z_prec < 800){

			int rand1 = Random.Range(0,materiali.Length);
			float misura = Random.Range(15f,75f);
			// The first building keeps a fixed gap of 8 instead of a random one.
			if(primo){
				misura = 8;
				primo=false;
			}
			int avanti = Random.Range(30,95);
			// As on the right, the gap between faces equals misura, because the depth grows by
			// avanti just below.
			GameObject obj = (GameObject) Instantiate (edificio,new Vector3(-33.6092f,-9.577927f,precedente.transform.position.z+
			                                                                (precedente.transform.localScale.z *0.5f + (avanti+edificio.transform.localScale.z)*0.5f + 
			                 misura)), edificio.transform.rotation);
			
			obj.name = "Edificio";
			obj.transform.parent = gameObject.transform;

			// Buildings spawned before auto.partito is true gain 50 height; later ones gain only
			// 10.
			if(!auto.partito){
				obj.transform.localScale += new Vector3(0,50,avanti);
			}else{
				obj.transform.localScale += new Vector3(0,10,avanti);
			}

			// Each building gets its own material copy. Tiling is multiplied by avanti over prefab
			// depth and by its height over prefab height, e.g. a prefab height of 10 grown to 60
			// gives 6 times the vertical tiling.
			Material mat = new Material(materiali[rand1]);
			mat.mainTextureScale = new Vector2(mat.mainTextureScale.x * avanti/edificio.transform.localScale.z , mat.mainTextureScale.y * obj.transform.localScale.y/edificio.transform.localScale.y);
			obj.renderer.material = mat;


			precedente = obj;
		}

	}
	
}
