/*
 * Holds height, width and depth values; it has no logic of its own.
 */
using UnityEngine;

public class dimensioni : MonoBehaviour {

	public float altezza;
	public float larghezza;
	public float profondita;
}
