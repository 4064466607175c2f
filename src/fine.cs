using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

public class fine : MonoBehaviour {

	public static Sprite Sfondo, Riprova, Registrati, Linea, Copri, Pallino;

	public static bool classifica_arrivata;
	public static string Punti_online;
	public static string Pos_utente;

	public int Punti_partita;

	public draw sfondo;
	public draw copri;

	private draw account, riga1, riga2;
	private string utente;
	private string righe;
	private float sinistra, larghezza;

	/// <summary>
	/// Called by auto every frame after the crash: the first call builds the panel, the later ones
	/// follow log-ins, log-outs and the ranking's answer.
	/// </summary>
	public void disegna(){
		if(sfondo==null){
			costruisci();
		}

		// While the sign-up form is open nothing is redrawn, since a newer element would lie over it.
		if(!user.distruggi){
			return;
		}

		Vector2 d=vari.display;
		if(vari.username!=utente){
			utente=vari.username;
			account=scritta(account, utente==string.Empty ? vari.testi.Registrati_login : vari.testi.Logout, new Vector2(d.x/2, d.y*0.75f), vari.spazio*1.6f, Pivot.Center, larghezza-vari.spazio*2);
			if(utente!=string.Empty){
				chiedi_classifica();
			}
		}

		string testo1=vari.testi.Registrati_per_visualizzare;
		string testo2=vari.testi.la_tua_posizione;
		if(utente!=string.Empty){
			testo1="#"+Pos_utente+"  "+utente;
			testo2=Punti_online;
		}
		if(testo1+"\n"+testo2!=righe){
			righe=testo1+"\n"+testo2;
			riga1=scritta(riga1, testo1, new Vector2(sinistra+vari.spazio*1.5f, d.y*0.43f), vari.spazio*1.6f, Pivot.Left, larghezza-vari.spazio*1.5f);
			riga2=scritta(riga2, testo2, new Vector2(sinistra+vari.spazio*1.5f, d.y*0.49f), vari.spazio*1.6f, Pivot.Left, larghezza-vari.spazio*1.5f);
		}

		if(copri==null){
			copri=Camera.main.gameObject.AddComponent<draw>();
		}
	}

	private void costruisci(){
		int record=PlayerPrefs.GetInt("record");
		if(Punti_partita>record){
			record=Punti_partita;
			PlayerPrefs.SetInt("record", record);
		}
		PlayerPrefs.SetString("soldi", vari.soldi.ToString());

		Vector2 d=vari.display;
		sfondo=immagine(Sfondo, new Vector2(d.x/2, d.y/2), new Vector2(d.x*0.9f, d.y*0.8f));
		sinistra=d.x*0.05f+vari.spazio;
		larghezza=d.x*0.9f-vari.spazio*2;

		voce(vari.testi.Punteggio+" "+vari.testi.partita, Punti_partita.ToString(), d.y*0.18f);
		voce(vari.testi.Record+" "+vari.testi.personale, record.ToString(), d.y*0.25f);
		immagine(Linea, new Vector2(d.x/2, d.y*0.31f), new Vector2(larghezza, 2));

		scritta(null, vari.testi.classifica_mondiale, new Vector2(d.x/2, d.y*0.37f), vari.spazio*1.8f, Pivot.Center, larghezza);
		pallino(d.y*0.43f);
		pallino(d.y*0.49f);
		immagine(Linea, new Vector2(d.x/2, d.y*0.55f), new Vector2(larghezza, 2));

		immagine(Riprova, new Vector2(d.x/2, d.y*0.63f), new Vector2(larghezza, d.y/12)).Collider(true, 1.1f);
		scritta(null, vari.testi.Riprova, new Vector2(d.x/2, d.y*0.63f), vari.spazio*1.6f, Pivot.Center, larghezza-vari.spazio*2);
		immagine(Registrati, new Vector2(d.x/2, d.y*0.75f), new Vector2(larghezza, d.y/12)).Collider(true, 1.1f);
	}

	// A bulleted row: the label on the left, the value on the right.
	private void voce(string etichetta, string valore, float y){
		pallino(y);
		draw v=scritta(null, valore, new Vector2(sinistra+larghezza, y), vari.spazio*2, Pivot.Right, larghezza/2);
		scritta(null, etichetta, new Vector2(sinistra+vari.spazio*1.5f, y), vari.spazio*1.6f, Pivot.Left, larghezza-v.x-vari.spazio*2.5f);
	}

	private void pallino(float y){
		immagine(Pallino, new Vector2(sinistra+vari.spazio/2, y), new Vector2(vari.spazio*0.8f, vari.spazio*0.8f));
	}

	// Shows the stored ranking, saves the score when it beats the best one online, then asks for
	// the user's position.
	private void chiedi_classifica(){
		Pos_utente=PlayerPrefs.GetString("rank_online");
		Punti_online=PlayerPrefs.GetInt("max_online").ToString();
		if(Punti_partita>PlayerPrefs.GetInt("max_online")){
			Carica_gioco.scoreBoardService.SaveUserScore(Carica_gioco.gioco, utente, Punti_partita, new Carica_gioco.Salva_Classifica());
		}
		Carica_gioco.scoreBoardService.GetUserRanking(Carica_gioco.gioco, utente, new Classifica());
	}

	private draw immagine(Sprite sprite, Vector2 centro, Vector2 dim){
		draw d=Camera.main.gameObject.AddComponent<draw>();
		d.inizializza(sprite, centro, dim, Pivot.Center, Azione.Comparsa, Velocita.Media);
		return d;
	}

	// Writes the text in place of vecchio, shrunk to fit massimo pixels of width.
	private draw scritta(draw vecchio, string testo, Vector2 pos, float altezza, Pivot pivot, float massimo){
		if(vecchio!=null){
			vecchio.distruggi();
		}
		draw d=Camera.main.gameObject.AddComponent<draw>();
		d.inizializza(testo, pos, altezza, pivot, Azione.Comparsa, Velocita.Media);
		if(d.x>massimo){
			d.distruggi();
			altezza*=massimo/d.x;
			d=Camera.main.gameObject.AddComponent<draw>();
			d.inizializza(testo, pos, altezza, pivot, Azione.Comparsa, Velocita.Media);
		}
		return d;
	}

	public class Classifica : App42CallBack {
		public void OnSuccess(object response){
			Game.Score punteggio=((Game)response).GetScoreList()[0];
			Pos_utente=punteggio.GetRank();
			Punti_online=((int)punteggio.GetValue()).ToString();
			PlayerPrefs.SetString("rank_online", Pos_utente);
			PlayerPrefs.SetInt("max_online", (int)punteggio.GetValue());
			classifica_arrivata=true;
		}

		// The user has no score online yet: the stored ranking stays.
		public void OnException(System.Exception e){}
	}
}
