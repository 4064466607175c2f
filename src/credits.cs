/*
 * Builds a credits screen on the main camera and later tears it down. Start adds one draw
 * component per element, starts them all with Azione.Comparsa, stacks the text lines down the
 * screen and pauses auto. Another script sets the static distruggi flag. Update then starts the
 * copri overlay and resumes auto. Once copri reports comparso, Update destroys every element,
 * leaves a fresh interfaccia.copri with Azione.Scomparsa, clears attivo and removes this
 * component.
 */
using UnityEngine;

public class credits : MonoBehaviour
{
	private draw Sfondo;
	private draw Indietro;
	private draw credit,music,link_musica;
	private draw textures;
	private draw link_edifici;
    private draw link_pulsanti;
    private draw link_cerchione;
    private draw link_icona;
    private draw link_clessidra;
	private draw indietro;
	private draw icona;
	
	public static Sprite pulsante;
	public static Sprite sfondo=null; 
	
	 void Start () 
	{
		Sfondo=Camera.main.gameObject.AddComponent<draw>();
        credit = Camera.main.gameObject.AddComponent<draw>();
        music = Camera.main.gameObject.AddComponent<draw>();
        textures = Camera.main.gameObject.AddComponent<draw>();
        link_edifici = Camera.main.gameObject.AddComponent<draw>();
        link_musica = Camera.main.gameObject.AddComponent<draw>();
        link_pulsanti = Camera.main.gameObject.AddComponent<draw>();
        link_icona = Camera.main.gameObject.AddComponent<draw>();
        link_cerchione = Camera.main.gameObject.AddComponent<draw>();
        link_clessidra = Camera.main.gameObject.AddComponent<draw>();
        indietro = Camera.main.gameObject.AddComponent<draw>();
        icona = Camera.main.gameObject.AddComponent<draw>();
		Indietro = Camera.main.gameObject.AddComponent<draw>();
		// copri is created here but only initialized when distruggi is set, so Update's comparso
		// check waits on it.
		copri=Camera.main.gameObject.AddComponent<draw>();
		attivo=true;
		auto.pausa=true;
		// Resetting the static flag means a value left over from an earlier visit cannot close the
		// screen on its first frame.
		distruggi=false;
		// Centered and 10 units larger than the display in each dimension, so the background
		// overhangs every edge by 5.
		Sfondo.inizializza(sfondo,new Vector2(vari.display.x/2,vari.display.y/2),new Vector2(vari.display.x+10,vari.display.y+10),Pivot.Center,Azione.Comparsa,Velocita.Media);
		// Top edge of the back button sits at 0.8578125 of the display height, e.g. 1098 on a
		// 1280-high display.
		Indietro.inizializza(pulsante,new Vector2(vari.display.x/2,vari.display.y*0.8578125f),new Vector2(vari.display.x/2-vari.spazio*2,vari.display.y*0.06f),Pivot.TopCenter,Azione.Comparsa,Velocita.Media);
		Indietro.Collider(true,1.2f,0);
        //Credits
        credit.inizializza("Thanks", new Vector2(vari.display.x / 2, vari.spazio), vari.spaziox * 1.7f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        // Each line is placed below the previous one: its pos.y plus its height y plus a multiple
        // of vari.spazio. With spazio 10, credit at y 10 and 30 high, music lands at 10+30+60 =
        // 100. This chain only works if every earlier element is initialized first, so the order
        // of these calls matters.
        music.inizializza("Music", new Vector2(vari.display.x / 2, credit.pos.y + credit.y + vari.spazio * 6), vari.spaziox * 1.5f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_musica.inizializza("http://nosoapradio.us", new Vector2(vari.display.x / 2, music.pos.y + music.y + vari.spazio * 1.8f), vari.spaziox *1.15f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        textures.inizializza("Textures and Buttons", new Vector2(vari.display.x / 2, link_musica.pos.y + link_musica.y + vari.spazio * 5), vari.spaziox * 1.4f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_clessidra.inizializza("http://iconleak.com", new Vector2(vari.display.x / 2, textures.pos.y + textures.y + vari.spazio * 1.8f), vari.spaziox *1.15f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_edifici.inizializza("http://www.cgtextures.com", new Vector2(vari.display.x / 2, link_clessidra.pos.y + link_clessidra.y + vari.spazio * 1.4f), vari.spaziox *1.15f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_cerchione.inizializza("http://www.lughertexture.com", new Vector2(vari.display.x / 2, link_edifici.pos.y + link_edifici.y + vari.spazio * 1.4f), vari.spaziox * 1.15f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_pulsanti.inizializza("http://buttonartist.example", new Vector2(vari.display.x / 2, link_cerchione.pos.y + link_cerchione.y + vari.spazio * 1.4f), vari.spaziox * 1, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        icona.inizializza("Icon", new Vector2(vari.display.x / 2, link_pulsanti.pos.y + link_pulsanti.y + vari.spazio * 5), vari.spaziox *1.4f, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
        link_icona.inizializza("NRMA Motoring and Services", new Vector2(vari.display.x / 2, icona.pos.y + icona.y + vari.spazio*2.45f), vari.spaziox * 1, Pivot.TopCenter, Azione.Comparsa, Velocita.Media);
		// The button's pivot is TopCenter, so adding half its height puts this centered label in
		// the middle of the button.
		indietro.inizializza("Indietro",new Vector2(Indietro.pos.x,Indietro.pos.y+Indietro.y/2f),vari.spaziox,Pivot.Center,Azione.Comparsa,Velocita.Media);
		indietro.set_color(Color.black);
	}
    public static Sprite Copri;
    bool distrutto; 
    public static bool attivo,distruggi;
    draw copri;
    
	void Update ()
	{
        // distrutto stops the teardown from running twice, because Destroy(this) only takes effect
        // at the end of the frame.
        if (copri.comparso &&!distrutto)
        {
            Sfondo.distruggi();
            credit.distruggi();
            music.distruggi();
            link_cerchione.distruggi();
            link_clessidra.distruggi();
            link_edifici.distruggi();
            link_icona.distruggi();
            link_musica.distruggi();
            link_pulsanti.distruggi();
            textures.distruggi();
            Indietro.distruggi();
            indietro.distruggi();
            icona.distruggi();
            // This new overlay belongs to interfaccia, so it outlives this component.
            interfaccia.copri = Camera.main.gameObject.AddComponent<draw>();
            interfaccia.copri.inizializza(Splash.copri, new Vector2(-3, -3), new Vector2(vari.display.x+4, vari.display.y+4),Pivot.TopLeft,Azione.Scomparsa,Velocita.Media);
            attivo=false;
            Destroy(this);
            distrutto = true;
        }
        if (distruggi)
        {
            // The cover is sized 20 units past the display and offset by -10, so it overhangs
            // every edge by 10. Clearing distruggi right away starts it only once.
            copri.inizializza(Copri,new Vector2(-10,-10),new Vector2(vari.display.x+20,vari.display.y+20),Pivot.TopLeft,Azione.Comparsa_Scomparsa,Velocita.Media);
            distruggi=false;
            auto.pausa=false;
        }
	}
}
