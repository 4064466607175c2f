using UnityEngine;

public class urti : MonoBehaviour {

	public float larghezza;
	public float lunghezza;

	public bool moneta;
	public bool barile;

	private bool fai;
	private float tempo;
	private bool fatto;

	void Update () {

		bool salta=false;

		//se la posizione di auto è maggiore di quella dell'ostacolo
		if(auto.pos.z>=transform.position.z){

			//controllo che auto sia minore di (posizione di ostacolo + la sua lunghezza)
			//ossia la parte anteriore di auto
			if(auto.pos.z - auto.lunghezza <=transform.position.z+lunghezza){

				//controllo che auto.pos.x + auto.larghezza sia maggiore della parte sinistra dell'ostacolo
				//(per distinguere gli hit in obliquo)

				if(auto.pos.x + auto.larghezza>transform.position.x-larghezza){

					//controllo che auto.pos.x - auto.larghezza sia minore della parte destra dell'ostacolo
					//(per distinguere gli hit in obliquo)
					if(auto.pos.x - auto.larghezza<transform.position.x+larghezza){
						
						// While invisible, obstacles are ignored but coins are still collected.
						if(!moneta && !auto.invisibile){
							auto.tozza("Traffico");
						}
						else if(moneta){
							vari.soldi++;
							auto.punti+=10;
							Destroy(gameObject);
						}
						salta=true;
					}
				}
			}
		}

		if(!salta && !moneta && !auto.invisibile){
			// Near miss: within 2.5 units ahead of the obstacle or 2.3 behind it, while
			// overlapping its lane width.
			if( (auto.pos.z <= transform.position.z && (transform.position.z-auto.pos.z) <= 2.5f) || 
			    (auto.pos.z >= transform.position.z && (auto.pos.z - auto.lunghezza) - (transform.position.z+lunghezza) <= 2.3f) ){

				if(auto.pos.x + auto.larghezza>transform.position.x-larghezza){
					if(auto.pos.x - auto.larghezza<transform.position.x+larghezza){
						fai=true;
						salta=true;
					}
				}
			}
		}

		//distrugge l'ostacolo
		if(!salta && auto.pos.z-transform.position.z>50 && auto.partendo && !barile){

			if(!moneta){
				Destroy(gameObject.transform.parent.gameObject);
			}
			else{
				Destroy(gameObject);
			}
		}

		if(fai){
			// The reward waits 0.15 s, so a crash in that time (stop becomes true) cancels it;
			// fatto makes it fire only once.
			if(tempo>0.15f && !fatto && !auto.stop){

				fatto=true;

				draw d=Camera.main.gameObject.AddComponent<draw>();
				d.inizializza(vari.testi.schivato, new Vector2(vari.display.x/2f, vari.display.y*0.2f), vari.display.x * 0.1f, Pivot.Center, Azione.Comparsa_Scomparsa, Velocita.Media);
				d.limite_alpha=0.6f;
				d.set_color(new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 1f));

				fai=false;
				vari.soldi+=2;
				auto.punti+=20;
			}

			tempo+=Time.deltaTime;
		}
	}
}
