/*
 * Streams traffic ahead of the player car from grid patterns. Each salva_valori holds four lane
 * columns whose rows are read from last to first, and each row spawns cars, trucks or coins at the
 * lane x positions. Before the run starts, FixedUpdate keeps adding start pieces behind the
 * current one. Once auto.partendo is set, it swaps pattern pools by score and spawns the next row
 * whenever the last spawned object um is less than 350 units ahead of the car. The static um,
 * primo and secondo are shared with elimina_inizio through eliminando. Awake reads the static
 * inizio and pattern_semplici, so both must be filled before it runs.
 */
using UnityEngine;

public class Genera_traffico : MonoBehaviour {

	/// <summary>
	/// Active pool: it starts as the easy set and is swapped to medium, then to hard.
	/// </summary>
	private salva_valori[] patterns;
	public GameObject[] auto1;

	public GameObject moneta;
	public GameObject camion;
	public GameObject camion1;

	public static Material[] materials;

	/// <summary>
	/// Difficulty step: 0 is easy, 1 medium, 2 hard. Each threshold is checked only from the step
	/// before it, so the pools change in order.
	/// </summary>
	private int liv=0;

	public static salva_valori[] pattern_semplici;
	public static salva_valori[] pattern_medi;
	public static salva_valori[] pattern_difficili;

	public bool forza;
	public bool forza_velocita;
	public int  forza_pattern;
	public int  difficolta;

	public float velocita;

	/// <summary>
	/// Lane x positions; they match the corsie array in auto.
	/// </summary>
	float[] corsia=new float[4];

	/// <summary>
	/// Most recently spawned object; its z decides when the next row is due.
	/// </summary>
	static GameObject um;
	static GameObject primo;
	static GameObject secondo;

	private float lunghezza;

	private int prev_patt;

	/// <summary>
	/// Number of rows already consumed from the current pattern.
	/// </summary>
	private int y;

	/// <summary>
	/// Distance added up over consecutive all-empty rows and carried into the next row that places
	/// something.
	/// </summary>
	private float vuoto;

	public static GameObject inizio;

	private salva_valori sa;

	/// <summary>
	/// Random gap of 35 to 54 (Random.Range on ints excludes 55) before a new pattern's first
	/// non-empty row.
	/// </summary>
	private float spazio;

	private string nome_pattern;

	void Awake(){

		patterns = pattern_semplici;

		secondo=(GameObject)Instantiate(inizio, new Vector3(0, 0, -10), Quaternion.identity);
		secondo.transform.parent=transform;

		// Length of a start piece, used to place the next piece and to decide when one is due.
		lunghezza=secondo.GetComponent<elimina_inizio>().lunghezza;

		primo=secondo;

		// Leaves um pointing at the piece's last child.
		foreach (Transform d in secondo.transform) {
			um=d.gameObject;
		}

		corsia[0]=-13.15556f;
		corsia[1]=-4.493264f;
		corsia[2]=4.060074f;
		corsia[3]=12.97688f;

		istanzia();

		liv=0;
	}

	void FixedUpdate(){

		//controlla se il gioco sia iniziato per far terminare di comparire lo sfondo
		if (auto.partendo) {

			//pattern in transizione per la difficolta
			if ((liv == 0 && (auto.punti > 1400f)) || (difficolta == 1 && forza)) {
				patterns = pattern_medi;
				liv++;
			}
			else if ((liv == 1 && (auto.punti >= 3500f))||(difficolta == 2 && forza)) {
				liv++;
				patterns = pattern_difficili;
			}
			
			//se da terminare l'ultimo inizio è stato calcato calcola dove far partire il prossimo
			if(um){
				if(um.transform.position.z-auto.pos.z<350){
					
					int[] val=new int[4];
					// Rows are read from the end: with 5 rows, y=0 reads index 4 and y=4 reads
					// index 0.
					val[0]=sa.valori1[sa.valori1.Length-1-y];
					val[1]=sa.valori2[sa.valori1.Length-1-y];
					val[2]=sa.valori3[sa.valori1.Length-1-y];
					val[3]=sa.valori4[sa.valori1.Length-1-y];

					bool tutti_vuoti=true;

					// Captured before the loop because um is reassigned per lane, so all objects
					// in one row share the same base z.
					Vector3 pos=um.transform.position;

					for(int i=0;i!=4;i++){
						if(val[i]!=0){
							tutti_vuoti=false;
							if(val[i]==1){
								// Code 1 takes one of the first five auto1 prefabs. Z is base +
								// row distance + spazio + vuoto; e.g. base 1000, text_dist "20",
								// spazio 40, vuoto 0 gives 1060.
								um=((GameObject)Instantiate(auto1[Random.Range(0,5)],new Vector3(corsia[i], 0, pos.z+float.Parse(sa.text_dist)+spazio+vuoto), Quaternion.identity));
								um.transform.parent=transform;
								um.name=nome_pattern;
							}
							else if(val[i]==2){
								um=((GameObject)Instantiate(camion,new Vector3(corsia[i], 0, pos.z+float.Parse(sa.text_dist)+spazio+vuoto), Quaternion.identity));
								um.transform.parent=transform;
								um.name=nome_pattern;
							}
							else if(val[i]==3){
								um=((GameObject)Instantiate(moneta,new Vector3(corsia[i], moneta.transform.position.y, pos.z+float.Parse(sa.text_dist)+spazio+vuoto), moneta.transform.rotation));
								um.transform.parent=transform;
								um.name=nome_pattern;
							}
						}
					}

					//se tutti i valori sono 0 ossia coincidono con corsie vuote aggiungi la distanza
					if(tutti_vuoti){
						vuoto+=float.Parse(sa.text_dist); 
					}
					else{
						// Once a row places something the carried gaps reset, so spazio only
						// affects a pattern's first non-empty row.
						vuoto=0;
						spazio=0;
					}

					//si passa alla seconda riga del pattern e, se raggiunto il fondo si istanzia un nuovo pattern
					y++;
					if(y>sa.valori1.Length-1){
						// Past the last row a new pattern is drawn and reading restarts at y=0.
						istanzia();
						y=0;
					}
				}
			}
		}
		else{
			// Before the start, adds another piece once the newest one's near edge is more than 20
			// units ahead of the car.
			if(secondo.transform.position.z-lunghezza/2-auto.pos.z>20){
				istanzia_inizio();
			}
		}
	}

	void istanzia_inizio(){
		// Places the new piece lunghezza+30 behind primo along z.
		secondo=(GameObject)Instantiate(inizio, new Vector3(0, 0, primo.transform.position.z-lunghezza-30), Quaternion.identity);
		secondo.name=inizio.name;
		secondo.transform.parent=transform;
	}

	/// <summary>
	/// Called by elimina_inizio as it destroys a start piece: secondo becomes primo and um moves to
	/// its last child.
	/// </summary>
	public static void eliminando(){
		primo=secondo;
		foreach (Transform d in primo.transform) {
			um=d.gameObject;
		}
	}

	void istanzia(){

		int rnd;

		do{
			// Rerolls until the index differs from the last one; forza overrides the pick
			// afterwards, but prev_patt still records the random one.
			rnd=Random.Range(0, patterns.Length);
		}while(rnd==prev_patt);

		prev_patt=rnd;

		if(forza){
			// forza_pattern counts from 1.
			rnd=forza_pattern-1;
		}
		
		spazio=Random.Range(35,55);

		nome_pattern=rnd.ToString();

		sa=patterns[rnd];
	}
	
}
