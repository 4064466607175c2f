/*
 * Runs a car shop screen. It shows prefab go[n] riding on a platform object, and touches on named
 * colliders step through cars, buy one through a confirmation dialog, or leave. Each frame, Update
 * calls input, which only changes state (n, scendi, sicuro, dialog draws). Update then recolours
 * the credit counter when n has changed and drives a drop-swap-rise animation through the y
 * position of coso. While sicuro is true, only the dialog buttons respond. Leaving fades in copri,
 * and the "citta" scene loads once that cover has fully appeared.
 */
using UnityEngine;

public class interfaccia_negozio : MonoBehaviour {
    Vector2 ptouch;
    /// <summary>
    /// Makes a touch act once per press: it is cleared on the first frame with touches and set
    /// again on a frame with none.
    /// </summary>
    private bool accetta=true;
    int[] prezzo_auto;
    private draw x;
    private draw copri;
    private draw rettangolosoldi;
    private draw soldi,moneta;
    private Sprite X;
    /// <summary>
    /// Index of the car on show; being static, Start reads its current value to pick the first car.
    /// </summary>
    public static int n;
    public GameObject[] go;
    private GameObject macchina;
    private GameObject coso;
    private bool cambiasu, cambiagiu;
    private float vel;
    /// <summary>
    /// Phases of the swap animation: scendi drops the platform and sali brings it back up.
    /// </summary>
    private bool sali,scendi;
    int prev_n;
    //seidisicuro//
    private draw copri1,finestra, sei_sicuro_di_voler ,acquistare_questa_macchina ,si, pulsante_si,no,pulsante_no;
    /// <summary>
    /// True while a dialog is open; it blocks navigation and purchase touches.
    /// </summary>
    private bool sicuro;
    public static Sprite Finestra, Reg;
    //non hai gg//
    private draw non_hai_abbastanza_crediti,  per_poter_acquistare_questa_macchina, pulsante_ok, ok;
    /// <summary>
    /// Index shown when the scene opened; n falls back to it when the player leaves on a car that
    /// is not bought.
    /// </summary>
    int start_n;
    void input()
    {
        if (Input.touchCount > 0)
        {
            if (accetta)
            {
                accetta = false;
                // Every touch of the press is raycast, so two touches on Next in the same frame
                // advance n by two.
                for (int i = 0; i != Input.touchCount; i++)
                {

                    ptouch = Input.GetTouch(i).position;

                    Ray rayData = Camera.main.ScreenPointToRay (ptouch);
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast (rayData, out hit, 20.0f)) {
                        if (!sicuro)
                        {
                            // Next and Prev change n at once; the wrap below keeps n in range, and
                            // scendi starts the swap animation.
                            if (hit.collider.name == "Next")
                            {
                                n++;
                                scendi = true;
                            }
                            else if (hit.collider.name == "Prev")
                            {
                                n--;
                                scendi = true;
                            }
                            else if (hit.collider.name == "x")
                            {
                                // Leaving stores n under selezionato_negozio only if that car is
                                // bought; otherwise n returns to start_n.
                                if (vari.macchine_comprate[n] == 1)
                                {
                                    PlayerPrefs.SetInt("selezionato_negozio", n);
                                }
                                else
                                {
                                    n = start_n;
                                }
                                copri.inizializza(Splash.copri, new Vector2(-1f, -1f),  vari.display + new Vector2(2f, 2f), Pivot.TopLeft,Azione.Comparsa,Velocita.Media);
                                copri.Collider(true,2f,0);
                            
                            }
                            else if(hit.collider.name == "1(Clone)" && vari.macchine_comprate[n]==0)
                            {
                                // Reached only for an object instantiated from a prefab named "1",
                                // since Instantiate appends "(Clone)", and only for unbought cars.
                                // The car's price then chooses between the confirmation and the
                                // not-enough-credits dialog.
                                if (vari.soldi >= prezzo_auto[n])
                                {
                                    Sicuro();
                                }
                                else
                                {
                                    NonHaiSoldi();
                                }
                            }
                        }
                        else if (hit.collider.name == "Si")
                        {
                            // Charges a fixed 500 credits, saves the purchase under macchina1 and
                            // the balance as a string, swaps the price labels for Sold, and marks
                            // car n bought. The dialog closes whether or not the charge went
                            // through.
                            if (vari.soldi >= 500)
                            {
                                vari.soldi -= 500;
                                PlayerPrefs.SetInt("macchina1", 1);
                                PlayerPrefs.SetString("soldi", vari.soldi.ToString());
                                macchina.transform.FindChild("GameObject").FindChild("Prezzo").gameObject.SetActive(false);
                                macchina.transform.FindChild("GameObject").FindChild("Prezzo1").gameObject.SetActive(false);
                                macchina.transform.FindChild("GameObject").FindChild("Sold").gameObject.SetActive(true);
                                vari.macchine_comprate[n] = 1;
                            }
                            sicuro = false;
                            copri1.distruggi();
                            finestra.distruggi();
                            sei_sicuro_di_voler.distruggi();
                            acquistare_questa_macchina.distruggi();
                            si.distruggi();
                            pulsante_si.distruggi();
                            pulsante_no.distruggi();
                            no.distruggi();

                        }
                        else if (hit.collider.name == "No")
                        {
                            sicuro = false;
                            copri1.distruggi();
                            finestra.distruggi();
                            sei_sicuro_di_voler.distruggi();
                            acquistare_questa_macchina.distruggi();
                            si.distruggi();
                            pulsante_si.distruggi();
                            pulsante_no.distruggi();
                            no.distruggi();
                        }
                        else if (hit.collider.name == "Ok")
                        {
                            // Ok closes the not-enough-credits notice, which is built from its own
                            // set of draws.
                            finestra.distruggi();
                            copri1.distruggi();
                            ok.distruggi();
                            pulsante_ok.distruggi();
                            non_hai_abbastanza_crediti.distruggi();
                            per_poter_acquistare_questa_macchina.distruggi();
                            sicuro = false;
                        }

                        // Wraps n around the car list. With two cars, Next on index 1 gives 2,
                        // which becomes 0, and Prev on 0 gives -1, which becomes 1.
                        if (n > go.Length - 1)
                        {
                            n = 0;
                        }
                        else if (n < 0)
                        {
                            n = go.Length - 1;
                        }
                    }

                }

            }
        }
        else
        {
            // No touches this frame, so the next touch counts as a new press.
            accetta = true;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Keeps the music position in vari.tempo, the value Start copies back into audio.time.
            vari.tempo = audio.time;
            copri.inizializza(Splash.copri, new Vector2(-1f, -1f), vari.display + new Vector2(2f, 2f), Pivot.TopLeft, Azione.Comparsa, Velocita.Media);
            copri.Collider(true, 2f, 0);
            if (vari.macchine_comprate[n] == 1)
            {
                PlayerPrefs.SetInt("selezionato_negozio", n);
            }
            else
            {
                n = start_n;
            }
        }
    }
    void Start () {
        AdMobPlugin.ShowBannerView();
        AdMobPlugin.RequestBannerAd(false);
        // Index 0 is free and index 1 costs 500 credits; prices are read with n.
        prezzo_auto = new int[2];
        prezzo_auto[0] = 0;
        prezzo_auto[1] = 500;
        X = funzioni.carica_sprite("Sprites/x");
        x = Camera.main.gameObject.AddComponent<draw>();
        x.inizializza(X, new Vector2(vari.display.x - vari.spazio / 2, vari.spazio / 2), new Vector2(-1, vari.display.y / 20), Pivot.TopRight);
        x.Collider(true, 1.2f, 0);
        // Added now so that Update can read copri.comparso every frame; it is only initialised
        // when the player leaves.
        copri = Camera.main.gameObject.AddComponent<draw>();
        // The opening car is shown with Sold visible and its price labels hidden.
        macchina = (GameObject)Instantiate(go[n]);
        macchina.transform.FindChild("GameObject").FindChild("Prezzo").gameObject.SetActive(false);
        macchina.transform.FindChild("GameObject").FindChild("Prezzo1").gameObject.SetActive(false);
        macchina.transform.FindChild("GameObject").FindChild("Sold").gameObject.SetActive(true);
        // Found by name; the swap animation moves its y, and the car copies that y.
        coso = GameObject.Find("CosoPerLaMacchina");
        float h = vari.display.y / 42;
        rettangolosoldi = Camera.main.gameObject.AddComponent<draw>();
        rettangolosoldi.inizializza(interfaccia.rett, new Vector2(-2, vari.spazio / 2), new Vector2(vari.spazio * 7.3f, h + vari.spazio), Pivot.TopLeft);
        soldi = Camera.main.gameObject.AddComponent<draw>();
        // The credit text and coin icon are vertically centred on the box: its top y plus half its
        // height.
        soldi.inizializza(vari.soldi.ToString(), new Vector2(vari.spazio * 2, rettangolosoldi.pos.y + rettangolosoldi.y / 2), h, Pivot.Left);
        moneta = Camera.main.gameObject.AddComponent<draw>();
        moneta.inizializza(interfaccia.mone, new Vector2(vari.spazio, rettangolosoldi.pos.y + rettangolosoldi.y / 2), new Vector2(-1, h * 1.3f), Pivot.Center);
        draw apertura = Camera.main.gameObject.AddComponent<draw>();
        // Full-screen cover that fades out on entry.
        apertura.inizializza(Splash.copri ,new Vector2(vari.display.x/2,vari.display.y/2),vari.display*1.2f, Pivot.Center,Azione.Scomparsa,Velocita.Veloce);
        // Matching prev_n to n skips the colour update until n first changes.
        prev_n = n;
        start_n = n;
        audio.time = vari.tempo;
	}
	
	// Update is called once per frame
	void Update () {
        input();
        soldi.aggiorna(vari.soldi.ToString());
        // Recolours only when n changes. An unbought car turns the counter green if affordable and
        // red if not, and a bought car turns it white; with 300 credits and car 1 at 500, it turns
        // red.
        if (prev_n != n)
        {
            if (vari.macchine_comprate[n] == 0)
            {
                if (prezzo_auto[n] <= vari.soldi)
                {
                    soldi.smooth_set_color(Color.green);
                }
                else
                {
                    soldi.smooth_set_color(Color.red);
                }
            }
            else
            {
                soldi.smooth_set_color(Color.white);
            }
            prev_n = n;
        }

        Vector3 posizione = coso.transform.position;
        
        if (scendi)
        {
            posizione.y = Mathf.SmoothDamp(posizione.y, -20, ref vel, 0.27f);

            // SmoothDamp only approaches -20, so the swap triggers at -16 instead of waiting for
            // the target.
            if (posizione.y < -16)
            {
                Destroy(macchina);
                macchina = (GameObject)Instantiate(go[n]);
                // Unbought cars get their price labels shown and Sold hidden; bought ones keep the
                // prefab's own label state.
                if (vari.macchine_comprate[n] == 0)
                {
                    macchina.transform.FindChild("GameObject").FindChild("Prezzo").gameObject.SetActive(true);
                    macchina.transform.FindChild("GameObject").FindChild("Prezzo1").gameObject.SetActive(true);
                    macchina.transform.FindChild("GameObject").FindChild("Sold").gameObject.SetActive(false);
                }
                scendi = false;
                sali = true;
            }
        }
        else if (sali)
        {
            // Uses the same vel as the drop, so the drop's speed carries into the rise; passing
            // -0.4674594 ends the rise and pins y there.
            posizione.y = Mathf.SmoothDamp(posizione.y, -0.5f,ref vel, 0.2f);
            if (posizione.y > -0.4674594f)
            {
                sali = false;
                posizione.y = -0.4674594f;
            }
        }
        // The car follows the platform only in y; its x and z stay at 0.
        macchina.transform.position = new Vector3(0, posizione.y, 0);
        coso.transform.position = posizione;
        if (copri.comparso)
        {
            Application.LoadLevel("citta");
        }
	}



    /// <summary>
    /// Opens the purchase confirmation: a dimmed overlay, a window above screen centre, two text
    /// lines and Si/No buttons. Screen y grows downward, so the first line starts at the window's
    /// top edge, pos.y - y/2, and the second sits below it at pos.y + y of the first.
    /// </summary>
    private void Sicuro()
    {
        sicuro = true;
        copri1 = Camera.main.gameObject.AddComponent<draw>();
        finestra = Camera.main.gameObject.AddComponent<draw>();
        sei_sicuro_di_voler = Camera.main.gameObject.AddComponent<draw>();
        acquistare_questa_macchina = Camera.main.gameObject.AddComponent<draw>();
        si = Camera.main.gameObject.AddComponent<draw>();
        pulsante_si = Camera.main.gameObject.AddComponent<draw>();
        no = Camera.main.gameObject.AddComponent<draw>();
        pulsante_no = Camera.main.gameObject.AddComponent<draw>();

        copri1.inizializza(Splash.copri, new Vector2(vari.display.x / 2, vari.display.y / 2), vari.display * 1.1f, Pivot.Center, Azione.Comparsa, Velocita.Media);
        // Caps the overlay's opacity at 0.8, so the shop stays visible behind it.
        copri1.limite_alpha = 0.8f;
        finestra.inizializza(Finestra, new Vector2(vari.display.x / 2, vari.display.y / 2.5f), new Vector2(vari.display.x *.8f, vari.display.y * .145f), Pivot.Center, Azione.Comparsa, Velocita.Media);

        sei_sicuro_di_voler.inizializza("Sei sicuro di voler acquistare questa", new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, finestra.pos.y - finestra.y / 2 + vari.spaziox), vari.spaziox *1.14f, Pivot.TopLeft,Azione.Comparsa,Velocita.Media);
        acquistare_questa_macchina.inizializza("macchina per 500 crediti?", new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, sei_sicuro_di_voler.pos.y + sei_sicuro_di_voler.y + vari.spaziox / 2), vari.spaziox * 1.14f, Pivot.TopLeft, Azione.Comparsa, Velocita.Media);
        // Reg is renamed before each button is built; the input handler tells buttons apart by the
        // names Si, No and Ok.
        Reg.name = "Si";
        pulsante_si.inizializza(Reg, new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, finestra.pos.y + finestra.y / 2 - vari.spazio / 2), new Vector2(finestra.x/2 - vari.spaziox*1.5f, finestra.y*0.24f), Pivot.BottomLeft, Azione.Comparsa, Velocita.Media);
        pulsante_si.Collider(true, 1.1f, 0);
        // The label is centred on a bottom-left-pivot button at pos.x + x/2, pos.y - y/2.
        si.inizializza("Si", new Vector2(pulsante_si.pos.x + pulsante_si.x / 2, pulsante_si.pos.y - pulsante_si.y / 2), vari.spaziox * 1.14f, Pivot.Center, Azione.Comparsa, Velocita.Media);

        // The No button gets a copy of Reg, so renaming the copy leaves the Si sprite named Si.
        Sprite reg = Instantiate(Reg) as Sprite;
        reg.name = "No";

        pulsante_no.inizializza(reg, new Vector2(finestra.pos.x + finestra.x / 2 - vari.spaziox / 2, finestra.pos.y + finestra.y / 2 - vari.spaziox / 2), new Vector2(finestra.x / 2 - vari.spaziox * 1.5f, finestra.y*0.24f), Pivot.BottomRight, Azione.Comparsa, Velocita.Media);
        pulsante_no.Collider(true, 1.1f, 0);
        no.inizializza("No", new Vector2(pulsante_no.pos.x - pulsante_no.x / 2, pulsante_no.pos.y - pulsante_no.y / 2), vari.spaziox * 1.14f, Pivot.Center, Azione.Comparsa, Velocita.Media);
    }

    /// <summary>
    /// Opens the not-enough-credits notice; it also sets sicuro, so navigation stays blocked until
    /// Ok is touched.
    /// </summary>
    private void NonHaiSoldi()
    {
        sicuro = true;
        copri1 = Camera.main.gameObject.AddComponent<draw>();

        copri1.inizializza(Splash.copri, new Vector2(vari.display.x / 2, vari.display.y / 2), vari.display * 1.1f, Pivot.Center, Azione.Comparsa, Velocita.Media);
        copri1.limite_alpha = 0.8f;
        finestra = Camera.main.gameObject.AddComponent<draw>();

        finestra.inizializza(Finestra, new Vector2(vari.display.x / 2, vari.display.y / 2.5f), new Vector2(vari.display.x * .8f, vari.display.y * .13f), Pivot.Center, Azione.Comparsa, Velocita.Media);
        non_hai_abbastanza_crediti = Camera.main.gameObject.AddComponent<draw>();
        non_hai_abbastanza_crediti.inizializza("Non hai abbastanza crediti per", new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, finestra.pos.y - finestra.y / 2 + vari.spaziox), vari.spaziox * 1.14f, Pivot.TopLeft, Azione.Comparsa, Velocita.Media);
        per_poter_acquistare_questa_macchina = Camera.main.gameObject.AddComponent<draw>();
        per_poter_acquistare_questa_macchina.inizializza("acquistare questa macchina.", new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, non_hai_abbastanza_crediti.pos.y + non_hai_abbastanza_crediti.y + vari.spaziox / 2), vari.spaziox * 1.14f, Pivot.TopLeft, Azione.Comparsa, Velocita.Media);
        Reg.name = "Ok";
        pulsante_ok = Camera.main.gameObject.AddComponent<draw>();

        // A single Ok button spans the window width less one margin.
        pulsante_ok.inizializza(Reg, new Vector2(finestra.pos.x - finestra.x / 2 + vari.spaziox / 2, finestra.pos.y + finestra.y / 2 - vari.spaziox / 2), new Vector2(finestra.x - vari.spaziox, finestra.y*0.28f), Pivot.BottomLeft, Azione.Comparsa, Velocita.Media);
        pulsante_ok.Collider(true, 1.1f, 0);
        ok = Camera.main.gameObject.AddComponent<draw>();
        ok.inizializza("Ok", new Vector2(pulsante_ok.pos.x + pulsante_ok.x / 2, pulsante_ok.pos.y - pulsante_ok.y / 2), vari.spaziox * 1.14f, Pivot.Center, Azione.Comparsa, Velocita.Media);
    }


}
