/*
 * Follows camer.target, which auto sets, at a set height and distance behind it. When the car
 * starts, the camera records its offset from the follow point and smooths it to zero over about
 * 0.2 seconds before locking on. OnEnable keeps the screen awake and spawns the car model
 * vari.macchine[interfaccia_negozio.n].
 */
using UnityEngine;

public class camer : MonoBehaviour {
	
	public static Transform target; 
	
	public float distance; 
	public float height; 

	private Vector3 start;

	private bool fine_partenza;

	private float velocitay=0;
	private float velocitax=0;
	private float velocitaz=0;

	private float offsetz=-2;
	private float offsety=-2;
	private float offsetx=-2;
	
	void Awake(){
		fine_partenza=false;
		start=transform.position;
	}

	void OnEnable(){
		Screen.sleepTimeout=SleepTimeout.NeverSleep;

		Instantiate(vari.macchine[interfaccia_negozio.n], vari.macchine[interfaccia_negozio.n].transform.position, vari.macchine[interfaccia_negozio.n].transform.rotation);
	}
	
	void LateUpdate () { 

		if(auto.partito){
			Vector3 position=target.position+new Vector3(0,height,-distance); 
			
			// -2 marks that the offsets have not yet been captured.
			if(offsetz==-2){

				offsetz=position.z-transform.position.z;
				offsety=position.y-transform.position.y;
				offsetx=position.x-transform.position.x;
			}
			
			if(!fine_partenza){
				offsetx=Mathf.SmoothDamp(offsetx, 0,ref velocitax, 0.2f);
				offsetz=Mathf.SmoothDamp(offsetz, 0,ref velocitaz, 0.2f);
				offsety=Mathf.SmoothDamp(offsety, 0,ref velocitay, 0.2f);
				
				// Once the z offset drops to 0.03 or below, all offsets snap to zero and following
				// becomes rigid.
				if(offsetz<=0.03f){
					offsetz=0;
					offsety=0;
					offsetx=0;
					
					fine_partenza=true;
				}
				
				transform.position=new Vector3( position.x-offsetx, position.y - offsety, position.z - offsetz);
			}
			else{
				transform.position=position;
			}
		}
		else if(auto.partendo){
			transform.position=start;
		}

		transform.LookAt(target); 

		start=transform.position;
	}
}
