/*
 * Spins its object about its local Y axis at 25 degrees per second.
 */
using UnityEngine;

public class gira : MonoBehaviour {
    void Start() { 
    
    }
    void Update () {
        transform.Rotate( new Vector3(0f, 25f * Time.deltaTime,0f));
    }
}
