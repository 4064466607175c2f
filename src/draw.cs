using UnityEngine;

/// <summary>
/// The point of an element that lies at its pos: the corners, the middles of the sides and the
/// centre. Values are in reading order, so (int)pivot%3 is the column and (int)pivot/3 the row.
/// </summary>
public enum Pivot { TopLeft, TopCenter, TopRight, Left, Center, Right, BottomLeft, BottomCenter, BottomRight }

public enum Azione { Comparsa, Scomparsa, Comparsa_Scomparsa, Ruota }

public enum Velocita { Media, Veloce }

/// <summary>
/// One element of the 2D interface: a sprite, or a text written with the letter sprites. Callers
/// add it to Camera.main's object and set it up with inizializza; positions and sizes are screen
/// pixels, y down from the top-left. Its objects are children of the camera, facing it, at a depth
/// in front of every element alive when it was set up, so a newer element covers (and takes the
/// touches of) older ones.
/// </summary>
public class draw : MonoBehaviour {

	/// <summary>Letter sprites, index = character code (set by Carica_gioco).</summary>
	public static Sprite[] lettere;

	public Vector2 pos;
	/// <summary>Drawn width and height in pixels.</summary>
	public float x, y;
	public bool inizializzato;
	public bool comparso;
	/// <summary>The alpha a fade-in stops at (and a fade-out starts from).</summary>
	public float limite_alpha = 1;

	// Depths, in world units in front of the camera: the first element goes at massima, each new
	// one passo nearer than the nearest one alive, never nearer than minima.
	private const float massima = 2.5f;
	private const float minima = 0.5f;
	private const float passo = 0.01f;

	private enum Stato { Fermo, Comparsa, Scomparsa, Ruota }

	// null until inizializza and after distruggi: nothing to draw.
	private GameObject[] oggetti;
	private Sprite sprite;
	private string testo;
	private float altezza;
	private Pivot pivot;
	private Stato stato;
	private bool poi_scompare;
	private float velocita = 1;
	private float alpha;
	private float profondita;
	private Color colore = Color.white;
	private Color obiettivo = Color.white;

	public void inizializza(Sprite s, Vector2 posizione, Vector2 dim, Pivot p) {
		sprite = s;
		float aspetto = s.rect.width / s.rect.height;
		x = dim.x < 0 ? dim.y * aspetto : dim.x;
		y = dim.y < 0 ? dim.x / aspetto : dim.y;
		prepara(posizione, p);
		oggetti = funzioni.aggiungi(new GameObject[0], 1);
		imposta_oggetto(oggetti[0], s);
		disponi();
		applica();
	}

	public void inizializza(Sprite s, Vector2 posizione, Vector2 dim, Pivot p, Azione a, Velocita v) {
		inizializza(s, posizione, dim, p);
		avvia(a, v);
	}

	public void inizializza(string t, Vector2 posizione, float alt, Pivot p) {
		altezza = alt;
		y = alt;
		prepara(posizione, p);
		oggetti = new GameObject[0];
		aggiorna(t);
	}

	public void inizializza(string t, Vector2 posizione, float alt, Pivot p, Azione a, Velocita v) {
		inizializza(t, posizione, alt, p);
		avvia(a, v);
	}

	/// <summary>Rewrites the text in place, adding or removing letter objects as needed.</summary>
	public void aggiorna(string t) {
		if(t == testo){
			return;
		}
		if(t.Length > oggetti.Length){
			oggetti = funzioni.aggiungi(oggetti, t.Length - oggetti.Length);
		}
		else if(t.Length < oggetti.Length){
			oggetti = funzioni.rimuovi(oggetti, oggetti.Length - t.Length);
		}
		testo = t;
		x = 0;
		for(int i = 0; i != t.Length; i++){
			Sprite lettera = lettere[(int)t[i]];
			imposta_oggetto(oggetti[i], lettera);
			x += larghezza(lettera);
		}
		disponi();
		applica();
	}

	public void Collider(bool attivo, float scala) {
		Collider(attivo, scala, 0);
	}

	/// <summary>
	/// A box collider scala times the drawn size on the sprite's object (named after the sprite),
	/// on the given layer.
	/// </summary>
	public void Collider(bool attivo, float scala, int layer) {
		BoxCollider box = oggetti[0].AddComponent<BoxCollider>();
		box.size = new Vector3(sprite.rect.width / 100f * scala, sprite.rect.height / 100f * scala, 0.01f);
		box.enabled = attivo;
		oggetti[0].layer = layer;
	}

	/// <summary>Sets the colour at once; its alpha multiplies the fade alpha.</summary>
	public void set_color(Color c) {
		colore = c;
		obiettivo = c;
		if(oggetti != null){
			applica();
		}
	}

	/// <summary>Eases the colour toward c over a few frames.</summary>
	public void smooth_set_color(Color c) {
		obiettivo = c;
	}

	/// <summary>Removes all the element's objects and the component; safe to call at any time.</summary>
	public void distruggi() {
		if(oggetti != null){
			for(int i = 0; i != oggetti.Length; i++){
				Destroy(oggetti[i]);
			}
			oggetti = null;
		}
		Destroy(this);
	}

	private void Update() {
		if(oggetti == null){
			return;
		}
		colore = Color.Lerp(colore, obiettivo, Time.deltaTime * 10f);
		if(stato == Stato.Comparsa){
			alpha += Time.deltaTime * velocita;
			if(alpha >= limite_alpha){
				alpha = limite_alpha;
				comparso = true;
				stato = poi_scompare ? Stato.Scomparsa : Stato.Fermo;
			}
		}
		else if(stato == Stato.Scomparsa){
			alpha -= Time.deltaTime * velocita;
			if(alpha <= 0){
				distruggi();
				return;
			}
		}
		else if(stato == Stato.Ruota){
			oggetti[0].transform.Rotate(0, 0, -180f * velocita * Time.deltaTime);
		}
		applica();
	}

	/// <summary>Common set-up: shown at once at full alpha, depth in front of the elements alive.</summary>
	private void prepara(Vector2 posizione, Pivot p) {
		pos = posizione;
		pivot = p;
		inizializzato = true;
		comparso = true;
		stato = Stato.Fermo;
		alpha = limite_alpha;
		float vicina = massima + passo;
		foreach(draw d in GetComponents<draw>()){
			if(d.oggetti != null && d.profondita < vicina){
				vicina = d.profondita;
			}
		}
		profondita = Mathf.Max(vicina - passo, minima);
	}

	private void avvia(Azione a, Velocita v) {
		velocita = v == Velocita.Veloce ? 2f : 1f;
		if(a == Azione.Comparsa || a == Azione.Comparsa_Scomparsa){
			stato = Stato.Comparsa;
			poi_scompare = a == Azione.Comparsa_Scomparsa;
			comparso = false;
			alpha = 0;
		}
		else if(a == Azione.Scomparsa){
			stato = Stato.Scomparsa;
		}
		else{
			stato = Stato.Ruota;
		}
		applica();
	}

	private void imposta_oggetto(GameObject go, Sprite s) {
		go.name = s.name;
		go.transform.parent = transform;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if(sr == null){
			sr = go.AddComponent<SpriteRenderer>();
		}
		sr.sprite = s;
	}

	// Width in pixels of a letter altezza pixels high.
	private float larghezza(Sprite lettera) {
		return altezza * lettera.rect.width / lettera.rect.height;
	}

	/// <summary>
	/// Places and scales the objects side by side so that the box x by y has its pivot point at
	/// pos. Screen pixels (y down) become camera-local units at depth profondita.
	/// </summary>
	private void disponi() {
		float k = 2f * profondita * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
		float sinistra = pos.x - x * ((int)pivot % 3) * 0.5f;
		float centro_y = pos.y - y * ((int)pivot / 3) * 0.5f + y / 2f;
		for(int i = 0; i != oggetti.Length; i++){
			Sprite s = oggetti[i].GetComponent<SpriteRenderer>().sprite;
			float w = testo == null ? x : larghezza(s);
			Transform t = oggetti[i].transform;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3((sinistra + w / 2f - Screen.width / 2f) * k, (Screen.height / 2f - centro_y) * k, profondita);
			t.localScale = new Vector3(w * k / (s.rect.width / 100f), y * k / (s.rect.height / 100f), 1);
			sinistra += w;
		}
	}

	private void applica() {
		Color c = new Color(colore.r, colore.g, colore.b, colore.a * alpha);
		for(int i = 0; i != oggetti.Length; i++){
			oggetti[i].GetComponent<SpriteRenderer>().color = c;
		}
	}
}
