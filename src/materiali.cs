using UnityEngine;

public class materiali : MonoBehaviour {

	void Start(){

		Material[] mats=renderer.materials;
		int rnd=0;
		// Requires Genera_traffico.materials to be filled and non-empty before any car starts.
		rnd=Random.Range(0, Genera_traffico.materials.Length);
		mats[0]=Genera_traffico.materials[rnd];

		renderer.materials=mats;
	}
}
