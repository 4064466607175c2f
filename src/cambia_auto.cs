/*
 * Picks a random prefab from auto. For any index except 0, it places that prefab at this object's
 * x and z under the grandparent and destroys the parent.
 */
using UnityEngine;

public class cambia_auto : MonoBehaviour {

	public GameObject[] auto;

	// Use this for initialization
	void Start () {
	
		int r=Random.Range(0, auto.Length);

		if(r!=0){
			GameObject istanza=(GameObject)Instantiate(auto[r], new Vector3(transform.position.x, 0, transform.position.z), auto[r].transform.rotation);

			istanza.transform.parent=transform.parent.parent;

			Destroy(transform.parent.gameObject);
		}
	}
}
