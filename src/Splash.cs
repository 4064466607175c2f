/*
 * Splash scene that shows a rotating logo and a caption while a new Carica_gioco loads the game
 * assets in the background. It also sets up ad caching and hides the banner. After at least 2
 * seconds, and once loading has finished, it fades in a black cover and the loading text. When the
 * cover is fully shown, it loads the citta scene.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	private Sprite ingranaggio;
	private Sprite scritta;
	public static Sprite copri;

	private draw Scritta;
	private draw Ingranaggio;
	private draw Copri;
	private draw caricando;

	private float tempo;
	private bool caricato;
	
	private void Start () {
		vari.imposta();

		ingranaggio = funzioni.carica_sprite("Sprites/logo");
		scritta = funzioni.carica_sprite("Sprites/engine");
		copri = funzioni.carica_sprite("Sprites/nero");

		Scritta = Camera.main.gameObject.AddComponent<draw>();
		Ingranaggio = Camera.main.gameObject.AddComponent<draw>();
		Copri = Camera.main.gameObject.AddComponent<draw>();

		GameObject caricatore = new GameObject();
		caricatore.AddComponent<Carica_gioco>();

		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		AdBuddizBinding.CacheAds();
		
		AdMobPlugin.HideBannerView();

		caricando = Camera.main.gameObject.AddComponent<draw>();

		Ingranaggio.inizializza(ingranaggio, new Vector2(vari.display.x/2, vari.display.y/3), new Vector2(-1, vari.display.y*0.3f), Pivot.Center, Azione.Ruota, Velocita.Media);
		Scritta.inizializza(scritta, new Vector2(vari.display.x*0.5f, vari.display.y*0.7f), new Vector2(vari.display.x*0.8f, -1), Pivot.Center);
	}
	
	private void Update () {
		tempo += Time.deltaTime;
		
		// The inizializzato check keeps the cover and the loading text from being set up more than
		// once.
		if(tempo > 2f && !Copri.inizializzato && Carica_gioco.caricato)
		{
			Copri.inizializza(copri, new Vector2(-3, -3), new Vector2(vari.display.x + 4, vari.display.y + 4), Pivot.TopLeft, Azione.Comparsa, Velocita.Media);
			caricando.inizializza(vari.testi.Caricamento, new Vector2(vari.display.x/2, vari.display.y/2), vari.spazio*2, Pivot.Center, Azione.Comparsa, Velocita.Media);
		}

		if(Copri.comparso && !caricato)
		{
			Application.LoadLevel("citta");
			// Stops the scene load from being requested again on later frames while comparso stays
			// true.
			caricato = true;
		}
	}
}
