/*
 * Builds the race scene's on-screen interface from draw components added to the main camera, and
 * changes it as the race goes. Start lays out the menu, with a full-screen cover made last.
 * LateUpdate moves fase from 0 to 1 when auto.partito turns true, which swaps the menu-only
 * elements for the score. It moves fase to 2 when auto.stop turns true, which removes every
 * element. During the race the score and coins are refreshed each frame, while the pause and
 * power-up buttons are rebuilt only when their state changes. Setting the static negozio flag
 * shows a second cover and loads the negozio level once that cover is comparso.
 */
using UnityEngine;

public class interfaccia : MonoBehaviour {

	public static Sprite play, trof, mone, rett, paus, Clessidra, verd, ross, Invisibile, Info, carrello;

	public static draw copri;

	/// <summary>
	/// Static, so it outlives a level load; LateUpdate clears it before calling
	/// Application.LoadLevel, so the load is asked for only once.
	/// </summary>
	public static bool negozio;

	private draw rettangolosoldi, soldi, moneta;
	private draw rettangolorecord, record, trofeo, info, Carrello, sinistra, destra;
	private draw punti, pausa, sotto_clessidra, clessidra, sotto_invisibile, invisibile;
	private draw uscita;

	// 0 menu, 1 race, 2 crashed
	private int fase;
	private bool in_pausa;
	private bool verde_clessidra, verde_invisibile;
	/// <summary>
	/// Side of the square buttons, display.y/14, so a display 800 high gives about 57.
	/// </summary>
	private float lato;

	void Start () {
		lato=vari.display.y/14;

		// Coins and record boxes laid out as the shop lays out its coins.
		float h=vari.display.y/42;
		rettangolosoldi=immagine(rett, new Vector2(-2, vari.spazio/2), new Vector2(vari.spazio*7.3f, h+vari.spazio), Pivot.TopLeft);
		soldi=scritta(vari.soldi.ToString(), new Vector2(vari.spazio*2, rettangolosoldi.pos.y+rettangolosoldi.y/2), h, Pivot.Left);
		moneta=immagine(mone, new Vector2(vari.spazio, rettangolosoldi.pos.y+rettangolosoldi.y/2), new Vector2(-1, h*1.3f), Pivot.Center);

		rettangolorecord=immagine(rett, new Vector2(-2, rettangolosoldi.pos.y+rettangolosoldi.y+vari.spazio/2), new Vector2(rettangolosoldi.x, rettangolosoldi.y), Pivot.TopLeft);
		record=scritta(PlayerPrefs.GetInt("record").ToString(), new Vector2(vari.spazio*2, rettangolorecord.pos.y+rettangolorecord.y/2), h, Pivot.Left);
		trofeo=immagine(trof, new Vector2(vari.spazio, rettangolorecord.pos.y+rettangolorecord.y/2), new Vector2(-1, h*1.3f), Pivot.Center);

		info=immagine(Info, new Vector2(vari.display.x-vari.spazio/2, vari.spazio/2), new Vector2(lato, lato), Pivot.TopRight);
		info.Collider(true, 1.1f);
		// The cart's x is one lato plus spazio/2 left of info's, so with equal sizes and pivots
		// the two sit side by side with a gap of spazio/2.
		Carrello=immagine(carrello, new Vector2(vari.display.x-vari.spazio-lato, vari.spazio/2), new Vector2(lato, lato), Pivot.TopRight);
		Carrello.Collider(true, 1.1f);

		// Steering hints over the two halves of the lower third, where a touch steers without braking.
		sinistra=scritta(vari.testi.sinistra, new Vector2(vari.display.x/4, vari.display.y*5/6), vari.spazio*2, Pivot.Center);
		destra=scritta(vari.testi.destra, new Vector2(vari.display.x*3/4, vari.display.y*5/6), vari.spazio*2, Pivot.Center);

		// Made last, so it lies in front of the menu while it fades out.
		copri=Camera.main.gameObject.AddComponent<draw>();
		copri.inizializza(Splash.copri, new Vector2(-3, -3), new Vector2(vari.display.x+6, vari.display.y+6), Pivot.TopLeft, Azione.Scomparsa, Velocita.Media);

		if(vari.mostra_dialogo){
			Camera.main.gameObject.AddComponent<chiedi_recensione>();
			vari.mostra_dialogo=false;
		}
	}

	void LateUpdate () {
		// Checked before the start test, so a race that starts and stops in the same frame goes
		// straight to 2; togli skips the elements that are still null.
		if(fase<2 && auto.stop){
			togli(rettangolosoldi, soldi, moneta, rettangolorecord, record, trofeo, info, Carrello, sinistra, destra, punti, pausa, sotto_clessidra, clessidra, sotto_invisibile, invisibile);
			fase=2;
		}

		if(fase==0 && auto.partito){
			togli(rettangolorecord, record, trofeo, info, Carrello, sinistra, destra);
			punti=scritta("0", new Vector2(vari.display.x/2, vari.spazio/2), vari.spazio*2, Pivot.TopCenter);
			fase=1;
		}

		if(fase==1){
			punti.aggiorna(((int)auto.punti).ToString());
			soldi.aggiorna(vari.soldi.ToString());

			// pausa is null on the first race frame, so the button is built then; after that, only
			// a change of auto.pausa rebuilds it.
			if(pausa==null || in_pausa!=auto.pausa){
				in_pausa=auto.pausa;
				togli(pausa);
				pausa=immagine(in_pausa ? play : paus, new Vector2(vari.display.x-vari.spazio/2, vari.spazio/2), new Vector2(lato, lato), Pivot.TopRight);
				pausa.Collider(true, 1.1f);
			}

			// Below the pause button: with spazio 10 and lato 50, y = 5 + 50 + 15 + 25 = 95, and
			// the second button sits 65 lower, at 160.
			float y=vari.spazio/2+lato+vari.spazio*1.5f+lato/2;
			potere(ref sotto_clessidra, ref clessidra, ref verde_clessidra, Clessidra, 200, y);
			potere(ref sotto_invisibile, ref invisibile, ref verde_invisibile, Invisibile, 300, y+lato+vari.spazio*1.5f);
		}

		if(negozio){
			if(uscita==null){
				uscita=Camera.main.gameObject.AddComponent<draw>();
				uscita.inizializza(Splash.copri, new Vector2(-3, -3), new Vector2(vari.display.x+6, vari.display.y+6), Pivot.TopLeft, Azione.Comparsa, Velocita.Veloce);
				// Takes the touches while it fades in, so none starts a race.
				uscita.Collider(true, 1f);
			}
			else if(uscita.comparso){
				negozio=false;
				Application.LoadLevel("negozio");
			}
		}
	}

	// A power-up button over green when the coins reach its price, over red when not; both are
	// made again when that changes, the background first so that it stays behind.
	private void potere(ref draw sotto, ref draw pulsante, ref bool verde, Sprite icona, int prezzo, float y){
		// With 250 coins, the 200 button is over green and the 300 one over red; reaching 300
		// rebuilds only the second.
		if(sotto!=null && verde==(vari.soldi>=prezzo)){
			return;
		}
		verde=vari.soldi>=prezzo;
		togli(sotto, pulsante);
		Vector2 centro=new Vector2(vari.display.x-vari.spazio/2-lato/2, y);
		sotto=immagine(verde ? verd : ross, centro, new Vector2(lato*1.25f, lato*1.25f), Pivot.Center);
		pulsante=immagine(icona, centro, new Vector2(lato, lato), Pivot.Center);
		pulsante.Collider(true, 1.1f);
	}

	private draw immagine(Sprite sprite, Vector2 pos, Vector2 dim, Pivot pivot){
		draw d=Camera.main.gameObject.AddComponent<draw>();
		d.inizializza(sprite, pos, dim, pivot);
		return d;
	}

	private draw scritta(string testo, Vector2 pos, float altezza, Pivot pivot){
		draw d=Camera.main.gameObject.AddComponent<draw>();
		d.inizializza(testo, pos, altezza, pivot);
		return d;
	}

	private void togli(params draw[] elementi){
		foreach(draw d in elementi){
			if(d!=null){
				d.distruggi();
			}
		}
	}
}
