/*
 * Loads the game's sprites, prefabs, materials and localized texts from Resources a little per
 * frame and stores them in static fields of other classes, then sets caricato. Update runs six
 * steps in order, and the Fine flag keeps each step from starting until the previous one has
 * finished. Steps that need several frames run as coroutines, and their results are read by the
 * next step: sprite_ritornato in step 1 and mat_ritornato in step 4. Start also records each app
 * launch as an App42 scoreboard entry.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.social;
using System.Collections;

public class Carica_gioco : MonoBehaviour {
	
	/// <summary>
	/// Index of the next Update step, from 0 to 6; at 6 no more steps run.
	/// </summary>
	private int passo;

	public static ServiceAPI serviceAPI;
	public static ScoreBoardService scoreBoardService;
	/// <summary>
	/// Set only at the very end of carica_altro, so code that polls it knows every static asset
	/// field is already assigned.
	/// </summary>
	public static bool caricato = false;
	public const string gioco = "FastRoad";

	private GameObject ritornato;
	private Material[] mat_ritornato;
	private Sprite[] sprite_ritornato;

	/// <summary>
	/// True while no step is running; it starts true so step 0 runs on the first frame.
	/// </summary>
	private bool Fine = true;
	


	private void Start () {
		inizializza_classifica();
	}

	public static void inizializza_classifica()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means the app has never been opened
		// before.
		int apt = PlayerPrefs.GetInt("aperto");
		serviceAPI = new ServiceAPI("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
		scoreBoardService = serviceAPI.BuildScoreBoardService();

		if(apt == 0)
		{
			PlayerPrefs.SetInt("aperto", 1);
			// The result is ignored: Salva_Classifica's callbacks do nothing on success or
			// failure.
			scoreBoardService.SaveUserScore(gioco, "ApertoPrimaVolta", -10, new Salva_Classifica());
		}
		else
		{
			scoreBoardService.SaveUserScore(gioco, "Aperto", -15, new Salva_Classifica());
		}
	}
	
	/// <summary>
	/// Final loading step. It assigns the remaining sprites and prefabs in small groups, yielding
	/// between groups so the loading is spread over several frames.
	/// </summary>
	public IEnumerator carica_altro()
	{
		string path = "Materiali/Auto/Carrozzeria ";
		Genera_traffico.materials = funzioni.carica(path, false);
		yield return null;
		yield return null;

		Genera_strada.strada = funzioni.carica_GameObject("Prefabs/strada");
		// Uses the world-space z length of the road prefab's Asfalto child as the length of one
		// road segment.
		Genera_strada.lunghezza = Genera_strada.strada.transform.FindChild("Asfalto").renderer.bounds.size.z;
		yield return null;
		
		Genera_traffico.inizio = funzioni.carica_GameObject("Prefabs/Traffico/Patterns/1");
		yield return null;
		yield return null;

		
		interfaccia.play = funzioni.carica_sprite("Sprites/play");
		interfaccia.trof = funzioni.carica_sprite("Sprites/trofeo");
		yield return null;
		
		interfaccia.mone = funzioni.carica_sprite("Sprites/dollaro");
		interfaccia.rett = funzioni.carica_sprite("Sprites/rett");
		yield return null;
		yield return null;

		
		interfaccia.paus = funzioni.carica_sprite("Sprites/pausa");
		interfaccia.Clessidra = funzioni.carica_sprite("Sprites/clessidra");
		yield return null;
		yield return null;
		
		
		interfaccia.verd = funzioni.carica_sprite("Sprites/verde");
		interfaccia.ross = funzioni.carica_sprite("Sprites/rosso");
		yield return null;

		interfaccia.Invisibile = funzioni.carica_sprite("Sprites/invisibile");
		interfaccia.Info = funzioni.carica_sprite("Sprites/info");
		interfaccia.carrello = funzioni.carica_sprite("Sprites/carrello");
		yield return null;
		yield return null;
		

		fine.Sfondo = funzioni.carica_sprite("Sprites/sfondo");
		fine.Riprova = funzioni.carica_sprite("Sprites/riprova");
		yield return null;
		
		fine.Registrati = funzioni.carica_sprite("Sprites/registrati");
		fine.Linea = funzioni.carica_sprite("Sprites/bianco");
		yield return null;
		yield return null;

		fine.Copri = funzioni.carica_sprite("Sprites/nero");
		fine.Pallino = funzioni.carica_sprite("Sprites/pallino");
		yield return null;
		
		chiedi_recensione.copri = funzioni.carica_sprite("Sprites/nero");
		yield return null;
		yield return null;
		

		credits.sfondo = funzioni.carica_sprite("Sprites/sfondo_credits");
		credits.pulsante = funzioni.carica_sprite("Sprites/indietro");
		credits.Copri = funzioni.carica_sprite("Sprites/nero");
		yield return null;
		
		interfaccia_negozio.Finestra = funzioni.carica_sprite("Sprites/finestra");
		// Instantiate makes a separate copy, so Reg is a different object from the rett sprite
		// loaded above.
		interfaccia_negozio.Reg = Instantiate(funzioni.carica_sprite("Sprites/rett")) as Sprite;
		
		// Fine is not set back here, so Update runs no further steps after this.
		caricato = true;
	}
	
	private void Update () {
		// Fine gates the steps. Each step clears it, and only carica or the end of a coroutine
		// sets it back, so no step reads results from one that is still running. After step 5, passo
		// stays at 6.
		if(Fine && passo < 6)
		{
			Fine = false;
			string path;
			if(passo == 0)
			{
				// Any system language other than Italian, Finnish or French falls back to English.
				if(Application.systemLanguage == SystemLanguage.Italian)
					vari.testi = stringhe.italiano();
				else if(Application.systemLanguage == SystemLanguage.Finnish)
					vari.testi = stringhe.finlandese();
				else if(Application.systemLanguage == SystemLanguage.French)
					vari.testi = stringhe.francese();
				else
					vari.testi = stringhe.inglese();

				path = "Sprites/scrivere/";
				StartCoroutine(carica_sprit(path));
			}
			else if(passo == 1)
			{
				// Reads the result of step 0's coroutine, which Fine guarantees has finished.
				draw.lettere = sprite_ritornato;
				path = "Prefabs/Traffico/Patterns/Medio/patterns";
				Genera_traffico.pattern_medi = carica(path).GetComponents<salva_valori>();
			}
			else if(passo == 2)
			{
				path = "Prefabs/Traffico/Patterns/Difficile/patterns";
				Genera_traffico.pattern_difficili = carica(path).GetComponents<salva_valori>();
			}
			else if(passo == 3)
			{
				path = "Materiali/Edifici/";
				StartCoroutine(carica_mat(path));
			}
			else if(passo == 4)
			{
				path = "Prefabs/Traffico/Patterns/Facile/patterns";
				Genera_traffico.pattern_semplici = carica(path).GetComponents<salva_valori>();
				// Both building generators get the same array that carica_mat filled in step 3.
				Genera_edifici_sinistra.materiali = mat_ritornato;
				Genera_edifici_destra.materiali = mat_ritornato;
			}
			else if(passo == 5)
			{
				StartCoroutine(carica_altro());
			}
			
		

			passo++;
		}
	}

	

	/// <summary>
	/// Loads synchronously and sets Fine right away, so the next step can start on the next frame.
	/// </summary>
	public GameObject carica(string path)
	{
		GameObject ritorna = Resources.Load(path, typeof(GameObject)) as GameObject;
		Fine = true;
		return ritorna;
	}

	/// <summary>
	/// Loads path+"1", path+"2", and so on, until a load returns null, and grows mat_ritornato by
	/// one for each material found. For example, materials 1 to 3 give a length of 3 and the loop
	/// stops at 4; if 1 is missing, the array stays empty.
	/// </summary>
	public IEnumerator carica_mat(string path)
	{
		int i = 1;
		mat_ritornato = new Material[0];
		Fine = false;
		while(true)
		{
			Material ritorna = Resources.Load(path + i.ToString(), typeof(Material)) as Material;
			if(ritorna == null)
			{
				break;
			}
			Material[] mats = mat_ritornato;
			mat_ritornato = new Material[mats.Length + 1];
			for(int ii = 0;ii != mats.Length;ii++)
			{
				mat_ritornato[ii] = mats[ii];
			}
			mat_ritornato[mats.Length] = ritorna;
			i++;
			yield return null;
		}
		Fine = true;
	}


	/// <summary>
	/// Loads every sprite in Sprites/scrivere and reorders them so that index i holds the sprite
	/// named i. Every sprite name must parse as an integer. For example, names 2,0,1 become 0,2,1
	/// after i=0 and 0,1,2 after i=1.
	/// </summary>
	public IEnumerator carica_sprit(string path)
	{
		Fine = false;
		sprite_ritornato = Resources.LoadAll<Sprite>("Sprites/scrivere");
		yield return null;
		for(int i = 0;i != sprite_ritornato.Length;i++)
		{
			for(int ii = i;ii != sprite_ritornato.Length;ii++)
			{
				// If no sprite has the name i, slot i keeps whatever sprite is already there.
				if(int.Parse(sprite_ritornato[ii].name) == i)
				{
					Sprite temp = sprite_ritornato[ii];
					sprite_ritornato[ii] = sprite_ritornato[i];
					sprite_ritornato[i] = temp;
					break;
				}
			}
		}
		Fine = true;
	}

	#region classe vuota risposta sito

	/// <summary>
	/// App42 callback that ignores both success and failure.
	/// </summary>
	public class Salva_Classifica : App42CallBack
	{
		public void OnSuccess(object response){}
		public void OnException(System.Exception e){}
	}

	#endregion
}
