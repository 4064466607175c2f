/*
 * Player car controller. Each Update reads touch and Escape input and runs the slow-motion and
 * invisibility timers. Unless paused or stopped, it then starts, accelerates, steers and brakes
 * the car, moves it along anteriore.forward and adds score. Its static fields (pos, velocita,
 * punti, partendo, partito, stop, pausa, invisibile, corsia) are the shared state read by the
 * traffic spawner, the camera and the obstacle scripts. tozza ends the run by zeroing speed and
 * setting stop; from then on Update draws a fine component on the main camera with the score. A
 * lane change only alters corsia, and sterzata then turns anteriore toward that lane.
 */
using UnityEngine;

public class auto : MonoBehaviour {

	public GameObject target;

	private fine Fine;
	public static int volte=0;

	private bool clessidra;

	public float Larghezza;
	public float Lunghezza;

	public static float punti;
	public static float velocita;

	public static Vector3 pos;
	public static int corsia;

	public static bool pausa;

	public static bool partendo;

	private bool distrutto=false;
	private GameObject carrozzeria;

	public static float lunghezza;
	public static float larghezza;

	private float tempo_clessidra;

	public Material mat1;
	public Material mat2;

	public static bool invisibile;
	private bool lampeggia;
	private float tempo_cambio;
	private float tempo_lampeggio;
	private float tempo_invisibile;

	private float frenata_max;
	private float frenata_act;

	bool d;
	bool a;
	bool des;
	bool sin;

	bool abilita_dest;
	bool abilita_sin;

	public static bool accetta_gui;

	public static bool prima_volta=true;

	public static bool pc=true;

	private bool prova;

	private bool ricarica;

	public static bool parti;

	public static bool partito;

	private GameObject ruota;

	private GameObject ruota1;

	public static bool stop;

	private float[]  corsie=new float[4];

	public Transform anteriore;
	public Transform mesh;

	private int indice;

	private float prev_rot;

	void Awake(){
		// Time.timeScale is global and survives scene reloads, so a run that ended in slow motion
		// would otherwise carry it over.
		Time.timeScale=1;
		pos=new Vector3(0, 0, 0);
		stop=false;

		// The camera follows this object.
		camer.target=target.transform;

		parti=false;

		velocita=0;
		punti=0;
		// The car starts in the rightmost lane; corsie must match the lane positions in
		// Genera_traffico.
		corsia=3;

		partito=false;
		partendo=false;

		corsie[0]=-13.15556f;
		corsie[1]=-4.493264f;
		corsie[2]=4.060074f;
		corsie[3]=12.97688f;

		// Moves only x onto the starting lane, keeping y and z.
		transform.position+=new Vector3(-transform.position.x+corsie[corsia], 0, 0);

		pausa=false;
		abilita_dest=true;
		abilita_sin=true;

		ruota=transform.FindChild("Macchina").FindChild("Ruota 1").gameObject;
		ruota1=transform.FindChild("Macchina").FindChild("Ruota 2").gameObject;

		// lunghezza is the full length and larghezza half the width; urti uses both for overlap
		// tests against obstacles.
		lunghezza=Lunghezza*transform.FindChild("Macchina").FindChild("Plane").transform.localScale.y;
		larghezza=Larghezza*transform.FindChild("Macchina").FindChild("Plane").transform.localScale.z/2;

		carrozzeria=transform.Find("Macchina").FindChild("Plane").gameObject;

		audio.time=vari.tempo;

		invisibile=false;
		clessidra=false;
		lampeggia=true;

		AdMobPlugin.HideBannerView();
	}




	void Update () {

		input();

		// Slow motion: the timer grows at 1.5 times scaled time, which is 0.75 per real second at
		// scale 0.5, so it ends after about 8 real seconds.
		if(clessidra){

			Time.timeScale=0.5f;
			tempo_clessidra+=Time.deltaTime*1.5f;
			if(tempo_clessidra>6){
				clessidra=false;
				tempo_clessidra=0;
			}
		}
		else{
			if(Time.timeScale<1){
				// Afterwards the scale climbs back by 0.2 per scaled second and is clamped at 1.
				Time.timeScale+=0.2f*Time.deltaTime;
				if(Time.timeScale>1){
					Time.timeScale=1;
				}
			}
		}

		if(invisibile){

			Material[] mats=carrozzeria.renderer.materials;
			int num=0;

			// Which material slot is swapped depends on interfaccia_negozio.n: slot 2 when it is
			// 0, otherwise slot 1.
			if(interfaccia_negozio.n==0){
				num=2;
			}
			else{
				num=1;
			}

			if(tempo_invisibile==0){
				mats[num]=mat2;
			}

			tempo_invisibile+=Time.deltaTime;

			// After 4 seconds the slot flips between mat1 and mat2 once a second; at 7 seconds the
			// effect ends with mat1 restored and invisibile cleared, so urti counts crashes again.
			if(tempo_invisibile>4){

				tempo_lampeggio+=Time.deltaTime;
				if(tempo_lampeggio>1){

					lampeggia=!lampeggia;
					tempo_lampeggio=0;
					if(!lampeggia){
						mats[num]=mat1;
					}
					else{
						mats[num]=mat2;
					}
				}
			}

			if(tempo_invisibile>7){
				mats[num]=mat2;
				invisibile=false;
				tempo_invisibile=0;
				tempo_lampeggio=0;
				mats[num]=mat1;

			}

			// Renderer.materials returns a copy of the array, so the edited array must be assigned
			// back.
			carrozzeria.renderer.materials=mats;
		}

		if(!pausa && !stop){

			partenza();

			accelerazione();

			sterzata();

			frenata();

			// Holds the car still until a touch sets parti.
			if(!parti){
				velocita=0;
			}

			// Score is a tenth of the distance moved: at speed 100 with a deltaTime of 0.02, the
			// car moves 2.2 and gains 0.22 points.
			transform.position+=anteriore.forward*(velocita*1.1f*Time.deltaTime);

			punti+=((velocita*1.1f*Time.deltaTime)*0.1f);

			controlla_posizione();

			// Clamps x to the range -15.31 to 14 and eases the rotation back to straight at the
			// edges.
			collisioni();
		}
		else if(stop){
			// The end screen component is added once and then redrawn every frame with the current
			// score.
			if(Fine==null){
				Fine=Camera.main.gameObject.AddComponent<fine>();
			}
			Fine.Punti_partita=(int)punti;
			Fine.disegna();
		}


		pos=transform.position;
	}

	private void controlla_posizione(){
		// Once z passes 40000 the whole world and the car are shifted back by 20000 so coordinates
		// stay small.
		if(transform.position.z>40000){
			GameObject.Find("Mondo").transform.position-=new Vector3(0, 0, 20000);
			transform.position-=new Vector3(0, 0, 20000);
		}
	}

	private void collisioni(){
		if(transform.position.x>14f){
			transform.position=new Vector3(14f, transform.position.y, transform.position.z);
			transform.rotation=Quaternion.Lerp(transform.rotation, Quaternion.identity, 12*Time.deltaTime);
		}
		else if(transform.position.x<-15.31){
			transform.position=new Vector3(-15.31f, transform.position.y, transform.position.z);
			transform.rotation=Quaternion.Lerp(transform.rotation, Quaternion.identity, 12*Time.deltaTime);
		}
	}

	private void accelerazione(){
		// Acceleration is tiered: 75 per second below 70, 30 up to 100, 24 up to 140, then 15,
		// capped at 230. From a standstill the car reaches 70 in about 0.93 seconds.
		if(velocita<70)
			velocita+=7.5f*10*Time.deltaTime;
		else if(velocita<100)
			velocita+=3*10*Time.deltaTime;
		else if(velocita<140)
			velocita+=2.4f*10*Time.deltaTime;
		else
			velocita+=1.5f*10*Time.deltaTime;

		//limitatore
		if(velocita>230)
			velocita=230;
	}

	/// <summary>
	/// Touching above height/2.5 brakes at 30 per second until a quarter of the speed at the start
	/// of braking is lost; at 200 that is 50. Without that touch, the lost amount is given back
	/// gradually and frenata_act decays toward zero.
	/// </summary>
	private void frenata(){
		if(Input.touchCount>0){
			if(Input.GetTouch(0).position.y>Screen.currentResolution.height/2.5f){
				if(frenata_act<0.01f){
					frenata_max=velocita*0.25f;
				}

				if(frenata_act<frenata_max){
					velocita-=3*10*Time.deltaTime;
					frenata_act+=3*10*Time.deltaTime;
				}
			}
			else{
				velocita+= frenata_act*Time.deltaTime;
				frenata_act-=frenata_act*Time.deltaTime;
			}
		}
		else{
			velocita+= frenata_act*Time.deltaTime;
			frenata_act-=frenata_act*Time.deltaTime;
		}
	}

	void input(){
		//prova impedisce di riscorrere input anche quando ancora il rilascio con le dita non è stato
		//completato (dopo la pausa)

		Vector2 pos=Vector2.zero;
		des=false;
		sin=false;

		// After a retry, the scene reloads once fine.copri has fully appeared. The music position
		// is saved in vari.tempo, and Awake restores it.
		if(ricarica){
			if(Fine.copri.comparso){
				vari.tempo=audio.time;
				Application.LoadLevel("citta");
			}
			else if(!Fine.copri.inizializzato){
				Fine.copri.inizializza(fine.Copri, new Vector2(-5, -5), vari.display*1.1f, Pivot.TopLeft, Azione.Comparsa, Velocita.Veloce);
			}
		}

		// Escape is handled in priority order: close credits, quit before starting, close the user
		// panel, end the review prompt, reload after a crash, otherwise toggle pause.
		if(Input.GetKeyUp(KeyCode.Escape)){

			if(credits.attivo){
				credits.distruggi=true;
			}
			else if(!parti){
				Application.Quit();
			}
			else if(user.attivo){
				user.distruggi=true;
			}
			else if(chiedi_recensione.attivo){
				chiedi_recensione.fine=true;
			}
			else if(parti && stop){
				ricarica=true;
			}
			else
				pausa=!pausa;
		}

		// accetta_gui is set again only when no finger touches the screen and is cleared after a
		// raycast hit. Each touch therefore acts on a button once and cannot also change lane
		// until all fingers lift.
		if(Input.touchCount>0 && prova){
			for(int r=0;r!=Input.touchCount;r++){

				pos=Input.GetTouch(r).position;

				if(accetta_gui && !ricarica){
				Ray ray = Camera.main.ScreenPointToRay(pos);

				RaycastHit hit = new RaycastHit();

				// Raycast of range 3; buttons are told apart by collider name.
				if(Physics.Raycast(ray, out hit, 3)){

					if(partito && ((hit.collider.name=="pausa")||(hit.collider.name=="play"))){
						pausa=!pausa;
					}
					else{
						if(hit.collider.name=="riprova" && Fine.sfondo.comparso && user.distruggi){
							// The first retry since launch is not counted; after that an ad shows
							// on every fourth counted retry, so the first ad comes on the fifth
							// retry.
							if(prima_volta){
								prima_volta=false;
							}
							else{
								volte++;
								if(volte>3){
									AdBuddizBinding.ShowAd();
									volte=0;
								}
							}

							ricarica=true;
						}
						else if(hit.collider.name=="registrati" && Fine.sfondo.comparso && user.distruggi){
							//mostra l'interfaccia per registrarsi
							if(vari.username==string.Empty){
								Camera.main.gameObject.AddComponent<user>();
							}
							//se l'utente è gia registrato esce
							else{
								// If a user name is already stored, this button logs out by
								// clearing the saved credentials and online scores.
								vari.username=string.Empty;
								PlayerPrefs.SetString("nome", string.Empty);
								PlayerPrefs.SetString("pass", string.Empty);
								PlayerPrefs.SetInt("max_online", 0);
								PlayerPrefs.SetString("rank_online", "0");
							}
						}
						else if(hit.collider.name=="x"){
							user.distruggi=true;
						}
						else if(hit.collider.name=="info"){
							if(!credits.attivo){
								Camera.main.gameObject.AddComponent<credits>();
							}
						}
						else if(hit.collider.name=="indietro"){
							credits.distruggi=true;
						}
						else if(hit.collider.name=="clessidra"){
							// The hourglass costs 200 coins and invisibility costs 300; with too
							// few coins the touch does nothing.
							if(vari.soldi>=200){
								clessidra=true;
								vari.soldi-=200;
							}
						}
						else if(hit.collider.name=="invisibile"){
							if(vari.soldi>=300){
								invisibile=true;
								vari.soldi-=300;
							}
						}
						else if(hit.collider.name=="username" || hit.collider.name=="password" || hit.collider.name=="email"){
							user.focus=hit.collider.name;
							user.tocca=true;
						}
						else if(hit.collider.name=="registra"){
							user.registra=true;
						}
						else if(hit.collider.name=="logga"){
							user.logga=true;
						}
						else if(hit.collider.name=="chiudi_user"){
							user.distruggi=true;
						}
						else if(hit.collider.name=="carrello"){
							interfaccia.negozio=true;
						}
					}

					accetta_gui=false;
				}
				}

				// Touches in the lower part of the screen start the car. Above speed 55, the right
				// half moves one lane right (up to 3) and the left half one lane left (down to 0).
				if(pos.y<vari.display.y/1.5f && accetta_gui){
					if(!pausa){
						if(!stop){
							parti=true;

							if(velocita>55){
								if(pos.x>vari.display.x/2 && !des){

									if(abilita_dest && corsia<3){
										corsia++;
									}
									des=true;
									abilita_dest=false;
								}
								else if(pos.x<vari.display.x/2 && !sin){

									if(corsia>0 && abilita_sin ){
										corsia--;
									}
									sin=true;
									abilita_sin=false;
								}
							}
						}
					}
				}
			}
		}
		else{
			accetta_gui=true;
			prova=true;
		}

		// A held finger keeps abilita_dest or abilita_sin false, so holding moves only one lane.
		// The flag returns only on a frame with no touch on that side.
		if(!des) abilita_dest=true;
		if(!sin) abilita_sin=true;
	}

	private void partenza(){

		// partito turns true past 45 and stays true for the run.
		if(velocita>45){
			partito=true;
		}

		if(!distrutto){
			// The wheels spin below 60. Above 60 they are destroyed once, and distrutto stops any
			// further checks; at exactly 60 nothing happens.
			if(velocita<60){
				ruota.transform.Rotate(0, 0, velocita*Time.deltaTime*-30);
				ruota1.transform.Rotate(0,0,velocita*Time.deltaTime*-30);
			}
			else if(velocita>60){
				Destroy(ruota);
				Destroy(ruota1);
				distrutto=true;
			}
		}

		if(!parti){
			velocita=0;
			partendo=false;
		}
		else{
			partendo=true;
		}
	}

	/// <summary>
	/// Called by urti on a crash; stop makes Update show the end screen instead of moving the car.
	/// </summary>
	public static void tozza(string id){
		velocita=0;
		stop=true;
	}

	private void sterzata(){

		Quaternion rot=anteriore.rotation;
		// Aims 25 units ahead at the target lane's x, then lerps from the previous rotation, so
		// the car turns gradually.
		anteriore.LookAt(new Vector3(corsie[corsia], anteriore.position.y, anteriore.position.z+25));
		Quaternion dest=anteriore.rotation;

		anteriore.rotation=Quaternion.Lerp(rot, dest, 20f*Time.deltaTime);

		// The body mesh leans toward anteriore while the turn grows and eases back to identity
		// once it shrinks, judged by comparing the quaternion y component with the last frame's
		// value.
		if(anteriore.rotation.eulerAngles.y>0 && anteriore.rotation.eulerAngles.y<30){
			if(prev_rot>anteriore.rotation.y){
				mesh.rotation=Quaternion.Lerp(mesh.rotation, Quaternion.identity, 15*Time.deltaTime);
			}
			else{
				mesh.rotation=Quaternion.Lerp(mesh.rotation, anteriore.rotation, 5*Time.deltaTime);
			}
		}
		else{
			if(prev_rot<anteriore.rotation.y){
				mesh.rotation=Quaternion.Lerp(mesh.rotation, Quaternion.identity, 15*Time.deltaTime);
			}
			else{
				mesh.rotation=Quaternion.Lerp(mesh.rotation, anteriore.rotation, 5*Time.deltaTime);
			}
		}

		// Limits the mesh yaw to 4 degrees either side of straight (4 and 356).
		if(mesh.rotation.eulerAngles.y>4 && mesh.rotation.eulerAngles.y<30){
			mesh.rotation=Quaternion.Euler(0, 4, 0);
		}
		if(mesh.rotation.eulerAngles.y>300 && mesh.rotation.eulerAngles.y<356){
			mesh.rotation=Quaternion.Euler(0, 356, 0);
		}

		prev_rot=anteriore.rotation.y;
	}
}
