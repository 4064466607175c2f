using UnityEngine;

/// <summary>
/// Static state shared across scenes; imposta fills it from PlayerPrefs and sets impostato at its
/// end.
/// </summary>
public class vari : MonoBehaviour
{
	public static Vector2 display;
	public static int soldi;
	public static bool impostato;
  public static int spazio;
  public static int spaziox;	
  public static stringhe.lingua testi;
  public static string username;
  public static string pwd;  
  public static float tempo;
  public static bool mostra_dialogo;
  public static Sprite[] sprite;
  public static int[] macchine_comprate;
  public static GameObject[] macchine;


/** carica le variabili*/
  public static void imposta(){

    /** partite fatte */
    int partite=PlayerPrefs.GetInt ("partite");

    /** ha mostrato il dialogo di rivedi ? */
    int mostrato=PlayerPrefs.GetInt("mostrato");
    int rivedi=PlayerPrefs.GetInt("rivedi");

    /** imposta la prima macchina acquistata sempre a 1*/
    macchine_comprate=new int[2];
    // The first car is always owned; the second reads 0 when its key was never saved, since GetInt
    // defaults to 0.
    macchine_comprate[0]=1;
    macchine_comprate[1]=PlayerPrefs.GetInt("macchina1");

    /** crea i prefabs*/
    macchine=new GameObject[2];
    macchine[0]=funzioni.carica_GameObject("Prefabs/Auto 0");
    macchine[1]=funzioni.carica_GameObject("Prefabs/Auto 1");

    /** macchina selezionata */
    interfaccia_negozio.n=PlayerPrefs.GetInt("selezionato_negozio");


    // The dialog shows from the third game if not yet shown, or from the second if rivedi is 1;
    // only otherwise is the game counter advanced and saved.
    if((partite>=3 && mostrato==0) || (partite>=2 && rivedi==1))
      mostra_dialogo=true;
    else
      {
	mostra_dialogo=false;
	partite++;
	PlayerPrefs.SetInt("partite",partite);
      }

    display=new Vector2(Screen.width,Screen.height);
     tempo=0;
    
    // A zero width falls back to 480x800.
    if(display.x==0)
      display=new Vector2(480,800);
    
    // For 480x800, spazio is (800/130)*2.5 = 15.38, truncated to 15, and spaziox is 480/35,
    // truncated to 13.
    spazio=(int)((display.y/130)*2.5f);
    
    spaziox=(int)(display.x/35);
    
    string ris=PlayerPrefs.GetString("soldi");
    
    // An empty stored string means no money yet, so parsing is skipped.
    if(ris!=string.Empty)
      {
	soldi=int.Parse(ris);
      }
    else{
      soldi=0;
    }

    username=PlayerPrefs.GetString("nome");
    if(username==null)
	username=string.Empty;
    
    impostato=true;
  }
}
