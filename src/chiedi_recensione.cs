/*
 * Review prompt: Start fades in a dark cover, and OnGUI draws a centered window with a message and
 * three buttons. Every button writes the mostrato and rivedi PlayerPrefs flags and sets fine; OK
 * also opens the store page. On the next OnGUI pass, the component clears attivo, removes the
 * cover and destroys itself.
 */
using UnityEngine;

public class chiedi_recensione : MonoBehaviour {

	private Rect win;
	private float altezza_rec;
	public static bool attivo;
	public static bool fine = false;
	public static Sprite copri;
	private draw Copri;
	
	private void Start () {
		Copri = Camera.main.gameObject.AddComponent<draw>();
		Copri.inizializza(copri, new Vector2(vari.display.x/2, vari.display.y/2),
		                  vari.display*1.1f, Pivot.Center, Azione.Comparsa, Velocita.Media);
		// fine is static and keeps its value across instances, so it is reset here; otherwise the
		// window would close at once.
		fine = false;
		attivo = true;
	}
	
	private void OnGUI()
	{
		if(!fine)
		{
			// GUI.skin.label is the skin's shared style object, so this font size also affects
			// every other label drawn with it.
			GUIStyle st = GUI.skin.label;
			st.fontSize = (int)(vari.spazio * 1.5f);
			GUIContent gui = new GUIContent();

			gui.text = vari.testi.recensisci_per_ecc;
			altezza_rec = st.CalcHeight(gui, vari.display.x*0.7f);
			st = GUI.skin.window;
			st.fontSize = (int)(vari.spazio * 2.0f);

			gui.text = vari.testi.recensisci;

			// The window is 70% of the display wide and centered horizontally. For example, a
			// display 1000 wide gives a width of 700 at x=150. Its height is the title height plus
			// the message height plus 5*spazio.
			win = new Rect(vari.display.x/2 - vari.display.x*0.7f/2, vari.display.y/2 - vari.spazio*13/2,
			               vari.display.x*0.7f, st.CalcHeight(gui, vari.display.x*0.7f) + altezza_rec + vari.spazio*3 + vari.spazio*2);
			
			GUI.Window(0, win, OnWindow, vari.testi.recensisci, st);
		}
		else
		{
			attivo = false;
			Copri.distruggi();
			Destroy(this);
		}
	}
	
	private void OnWindow(int id)
	{
		float lar = win.width - (vari.spazio/2)*4;
		float alt = vari.spazio*3;

		GUIStyle st = GUI.skin.label;
		st.fontSize = (int)(vari.spazio * 1.5f);
		st.alignment = TextAnchor.UpperCenter;
		
		GUIContent gui = new GUIContent();
		gui.text = vari.testi.recensisci_per_ecc;
		
		// Centers the message vertically between the title band, which is spazio*2 high, and the
		// row of buttons.
		GUI.Label(new Rect(0, vari.spazio*2 + (win.height - vari.spazio*2 - alt)/2 - st.CalcHeight(gui, win.width)/2 - vari.spazio*0.12f,
		                   win.width, st.CalcHeight(gui, win.width)),vari.testi.recensisci_per_ecc, st);
		// Splits the width left after four spazio/2 gaps into three buttons. For example, a width
		// of 700 and spazio 20 give lar 220, with buttons at x=10, 240 and 470.
		lar /= 3;
		
		st = GUI.skin.button;
		st.fontSize = (int)(vari.spazio * 1.35f);
		if(GUI.Button(new Rect(vari.spazio/2, win.height - alt - vari.spazio/2, lar, alt), vari.testi.OK, st))
		{
			Application.OpenURL("market://details?id=com.DallaRex.FastRoad");
			PlayerPrefs.SetInt("mostrato" , 1);
			PlayerPrefs.SetInt("rivedi" , 0);
			fine = true;
		}
		if(GUI.Button(new Rect(vari.spazio + lar, win.height - alt - vari.spazio/2, lar, alt), vari.testi.Rimanda, st))
		{
			PlayerPrefs.SetInt("rivedi" , 1);
			PlayerPrefs.SetInt("mostrato" , 1);
			fine = true;
		}
		if(GUI.Button(new Rect(lar*2 + vari.spazio + vari.spazio/2, win.height - alt - vari.spazio/2, lar, alt), vari.testi.NO, st))
		{
			PlayerPrefs.SetInt("rivedi" , 0);
			PlayerPrefs.SetInt("mostrato" , 1);
			fine = true;
		}
	}
}
