/*
 * Puts a random material from Genera_traffico.materials in the first slot and writes the array
 * back.
 */
using UnityEngine;

public class materiali : MonoBehaviour {

	void Start(){

		Material[] mats=renderer.materials;
		int rnd=Random.Range(0, Genera_traffico.materials.Length);
		mats[0]=Genera_traffico.materials[rnd];

		renderer.materials=mats;
	}
}
