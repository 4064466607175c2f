/*
 * One traffic pattern: four lane columns of codes (0 empty, 1 auto1, 2 camion, 3 moneta) and a row
 * distance parsed as a float.
 */
using UnityEngine;

public class salva_valori : MonoBehaviour {

	public int[] valori1;
	public int[] valori2;
	public int[] valori3;
	public int[] valori4;

	public string text_dist;
}
