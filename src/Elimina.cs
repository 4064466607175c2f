/*
 * Destroys its GameObject once auto.pos.z is more than 45 units past it.
 */
using UnityEngine;

public class Elimina : MonoBehaviour {

	private void FixedUpdate () {
		if(auto.pos.z > transform.position.z + 45)
		{
			Destroy(gameObject);
		}
	}
}
