/*
 * Runs a touch-keyboard login and registration dialog drawn by draw components on the main camera.
 * Start builds the layout, and each Update copies the keyboard text into the focused field and
 * moves focus on newline. Update also hands login or registration requests to check, which
 * validates the fields and calls the App42 user service. The nested callback classes answer
 * through static fields such as scrivi, ok and arrivato, which Update reads on later frames to
 * show loading dots, the result and a close button. Setting the static distruggi tears the dialog
 * down.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
public class user : MonoBehaviour {

	private Sprite finestra;
	private Sprite x;

	private Sprite Reg;
	private Sprite Log;

	private Sprite us;
	private Sprite ps;
	private Sprite em;

	private Sprite ch;


	private draw US;
	private draw PS;
	private draw EM;

	private draw Finestra;
	private draw X;
	private draw copri;

	private draw reg;
	private draw log;
	private draw chiudi;

	private draw Username;
	private draw user_tit;
	private draw pass_tit;
	private draw Password;

	private draw Email;
	private draw email_tit;

	private draw Registrati;
	private draw Loggati;

	private draw Scrivi;
	private draw Chiudi;

	private string username;
	private string password;
	private string email;

	private TouchScreenKeyboard tk;

	/// <summary>
	/// Holds "username", "password" or "email", and any other value is treated as username when
	/// text is copied. Update compares prev_focus against it, and setting prev_focus to " " forces
	/// the keyboard to reload the focused field.
	/// </summary>
	static public string focus;
	private string prev_focus;

	/// <summary>
	/// When true, Update reopens the keyboard on the current field even without a focus change,
	/// then clears it.
	/// </summary>
	static public bool tocca;

	static public bool distruggi = true;
	/// <summary>
	/// Update calls check while either request flag is set. check clears both, so each request is
	/// handled once.
	/// </summary>
	static public bool registra;
	static public bool logga;

	/// <summary>
	/// Message shown once the form is hidden. While it equals vari.testi.Caricamento, Update
	/// appends animated dots; the server callbacks overwrite it with the result.
	/// </summary>
	static public string scrivi = "";
	private string punti = "";

	static public bool attivo;
	static public bool ok;
	static public bool arrivato;

	/// <summary>
	/// Set by check just before a registration call. Registrazione.OnSuccess shows the registered
	/// message only when it is true.
	/// </summary>
	static public bool registr;

	private bool primo_ciclo = true;

	private bool distruggi_parziale;
	/// <summary>
	/// Becomes true once check has destroyed the form widgets, so the final teardown in Update
	/// skips them.
	/// </summary>
	private bool distrutto_parziale;

	private bool mostra;


	/// <summary>
	/// Error marks for password, username and email. check sets them, and Update paints the
	/// matching title red.
	/// </summary>
	private bool bps;
	private bool bus;
	private bool bem;

	/// <summary>
	/// Timer for the loading dots; it advances only while the form is hidden.
	/// </summary>
	private float tempo;

	bool correctRegistrazione;
	bool correctLogin;

	private bool indietro;

	/// <summary>
	/// Loads the rectangle sprite once and gives each field and button its own named copy. It then
	/// opens the keyboard for the initial username focus, resets fields and flags, and lays out the
	/// widgets. distruggi starts as true, so clearing it here keeps the first Update from tearing
	/// the dialog down.
	/// </summary>
	void Start () {
		finestra = funzioni.carica_sprite("Sprites/finestra");
		x = funzioni.carica_sprite("Sprites/x");

		focus = "username";
		prev_focus = focus;

		//new rettangolo
		Reg = Instantiate(funzioni.carica_sprite("Sprites/rett")) as Sprite;
		Reg.name = "registra";
		Log = Instantiate(Reg) as Sprite;
		Log.name = "logga";

		us = Instantiate(Reg) as Sprite;
		us.name = "username";
		ps = Instantiate(Reg) as Sprite;
		ps.name = "password";
		em = Instantiate(Reg) as Sprite;
		em.name = "email";

		ch = Instantiate(Reg) as Sprite;
		ch.name="chiudi_user";

		distruggi = false;

		//singola in minuscolo corretto
		//numerica solo numeri
		//alfabetico solo lettere
		//defult lettere e speciali
		//ascii-capabale lettere speciali e altro??
		//numero-pad solo numeri compresi . e -
		//telefono solo numeri e * e #
		//url
		//web-search con tasto vaia a posto di tasto nuova linea
		tk = TouchScreenKeyboard.Open ("",TouchScreenKeyboardType.Default,false,true,false,false,"Username");
		username = "";
		password = "";
		email = "";

		tocca = false;

		attivo = true;
		mostra = true;

		distruggi_parziale = false;
		distrutto_parziale = false;

		bps=bus=bem=false;

		inizializza_scritte();
	}
	/// <summary>
	/// Adds one draw per widget to the main camera and positions each relative to earlier ones.
	/// Each field sits under its title, each title under the previous field, and the two buttons
	/// share the window's bottom row. The order matters because later positions read the pos and
	/// size of widgets already initialised. chiudi and Chiudi are only added here; Update
	/// initialises them when a result arrives.
	/// </summary>
	private void inizializza_scritte(){
		copri = Camera.main.gameObject.AddComponent<draw>();
		copri.inizializza(Splash.copri,new Vector2(-3,-3),new Vector2(vari.display.x+10,vari.display.y+10), Pivot.TopLeft,Azione.Comparsa,Velocita.Media);

		Finestra = Camera.main.gameObject.AddComponent<draw>();
		Finestra.inizializza(finestra, new Vector2(vari.display.x/2,vari.spazio*3),new Vector2(vari.display.x*0.75f,vari.display.y*0.45f),Pivot.TopCenter,Azione.Comparsa,Velocita.Media);

		US = Camera.main.gameObject.AddComponent<draw>();
		// Field boxes span the window width minus one spazio on each side and are three spazio
		// tall. Each touchable box gets Collider.
		US.inizializza(us,new Vector2(Finestra.pos.x - Finestra.x/2+vari.spazio,Finestra.pos.y+vari.spazio*3.5f),new Vector2(Finestra.x - vari.spazio*2 ,vari.spazio*3),Pivot.TopLeft,Azione.Comparsa,Velocita.Media);
		US.Collider(true,1.1f);
		user_tit = Camera.main.gameObject.AddComponent<draw>();
		user_tit.inizializza("Username",new Vector2(US.pos.x,US.pos.y-vari.spazio),vari.spazio, Pivot.BottomLeft,Azione.Comparsa,Velocita.Media);
		
		Username= Camera.main.gameObject.AddComponent<draw>();
		Username.inizializza(" ",new Vector2(US.pos.x + vari.spazio/2,US.pos.y + US.y/2), vari.spazio, Pivot.Left,Azione.Comparsa,Velocita.Media);
		pass_tit = Camera.main.gameObject.AddComponent<draw>();
		pass_tit.inizializza("Password",new Vector2(US.pos.x,US.pos.y + US.y + vari.spazio), vari.spazio, Pivot.TopLeft,Azione.Comparsa,Velocita.Media);

		PS = Camera.main.gameObject.AddComponent<draw>();
		PS.inizializza(ps,new Vector2(US.pos.x,pass_tit.pos.y + pass_tit.y+vari.spazio),new Vector2(Finestra.x - vari.spazio*2 ,vari.spazio*3),Pivot.TopLeft,Azione.Comparsa,Velocita.Media);
		PS.Collider(true,1.1f);
		Password = Camera.main.gameObject.AddComponent<draw>();
		Password.inizializza(" ",new Vector2(PS.pos.x + vari.spazio/2,PS.pos.y + PS.y/2), vari.spazio, Pivot.Left,Azione.Comparsa,Velocita.Media);

		email_tit = Camera.main.gameObject.AddComponent<draw>();
		email_tit.inizializza("Email",new Vector2(US.pos.x,PS.pos.y + PS.y + vari.spazio), vari.spazio,  Pivot.TopLeft,Azione.Comparsa,Velocita.Media);

		EM = Camera.main.gameObject.AddComponent<draw>();
		EM.inizializza(em,new Vector2(email_tit.pos.x,email_tit.pos.y+vari.spazio+email_tit.y),new Vector2(Finestra.x - vari.spazio*2 ,vari.spazio*3), Pivot.TopLeft,Azione.Comparsa,Velocita.Media);
		EM.Collider(true,1.1f);
		Email = Camera.main.gameObject.AddComponent<draw>();
		Email.inizializza(" ",new Vector2(EM.pos.x + vari.spazio/2,EM.pos.y + EM.y/2), vari.spazio, Pivot.Left,Azione.Comparsa,Velocita.Media);

		reg = Camera.main.gameObject.AddComponent<draw>();
		// Each button is half the window width minus 1.5 spazio. reg is anchored at the fields'
		// left edge and log at their right edge (US.pos.x + US.x), which leaves a gap of one
		// spazio between them.
		reg.inizializza(Reg,new Vector2(US.pos.x, Finestra.pos.y + Finestra.y - vari.spazio),new Vector2(Finestra.x/2 - vari.spazio*1.5f,vari.spazio*3), Pivot.BottomLeft,Azione.Comparsa,Velocita.Media);
		reg.Collider(true,1.1f);
		
		log = Camera.main.gameObject.AddComponent<draw>();
		log.inizializza(Log,new Vector2(US.pos.x + US.x, Finestra.pos.y + Finestra.y - vari.spazio),new Vector2(Finestra.x/2 - vari.spazio*1.5f,vari.spazio*3), Pivot.BottomRight,Azione.Comparsa,Velocita.Media);
		log.Collider(true,1.1f);

		Registrati = Camera.main.gameObject.AddComponent<draw>();
		// Labels are centred on their buttons. With a bottom pivot, the centre is at pos.y -
		// height/2, so y grows downward.
		Registrati.inizializza(vari.testi.Registrati,new Vector2(reg.pos.x+reg.x/2,reg.pos.y-reg.y/2),vari.spazio,Pivot.Center,Azione.Comparsa,Velocita.Media);
		Loggati = Camera.main.gameObject.AddComponent<draw>();
		Loggati.inizializza(vari.testi.Login,new Vector2(log.pos.x-log.x/2,log.pos.y-log.y/2),vari.spazio,Pivot.Center,Azione.Comparsa,Velocita.Media);

		Scrivi = Camera.main.gameObject.AddComponent<draw>();
		Scrivi.inizializza(" ",new Vector2(Finestra.pos.x , Finestra.y/2 + Finestra.pos.y),vari.spaziox*2,Pivot.Center,Azione.Comparsa,Velocita.Media);

		X = Camera.main.gameObject.AddComponent<draw>();
		X.inizializza(x, new Vector2(Finestra.pos.x + Finestra.x/2 - vari.spazio/2,Finestra.pos.y + vari.spazio/2), new Vector2(-1,vari.display.y/20),Pivot.TopRight,Azione.Comparsa,Velocita.Media);
		X.Collider(true,1.1f);

		chiudi = Camera.main.gameObject.AddComponent<draw>();
		Chiudi = Camera.main.gameObject.AddComponent<draw>();

	}


	/// <summary>
	/// Coroutine started by Update after it deactivates the keyboard. It waits about 0.3 s of frame
	/// time, then opens a new keyboard whose type and placeholder match the focused field,
	/// prefilled with that field's text.
	/// </summary>
	public IEnumerator apri(){

		float tempo = 0;
		while(tempo < 0.3f){
			tempo += Time.deltaTime;
			yield return null;
		}

		//singola in minuscolo corretto
		//numerica solo numeri
		//alfabetico solo lettere
		//defult lettere e speciali
		//ascii-capabale lettere speciali e altro??
		//numero-pad solo numeri compresi . e -
		//telefono solo numeri e * e #
		//url
		//web-search con tasto vaia a posto di tasto nuova linea
		tk.text = "";
		if(focus == "email"){
			tk = TouchScreenKeyboard.Open ("",TouchScreenKeyboardType.EmailAddress,false,true,false,false,"Email");
			if(email != ""){
				tk.text = email;
			}
		}else if(focus == "password"){
			tk = TouchScreenKeyboard.Open ("",TouchScreenKeyboardType.Default,false,true,false,false,"Password");
			if(password != ""){
				tk.text = password;
			}
		}else if(focus == "username"){
			tk = TouchScreenKeyboard.Open ("",TouchScreenKeyboardType.Default,false,true,false,false,"Username");
			if(username != ""){
				tk.text = username;
			}
		}
	}
	
	void Update () {
		// Validity is recomputed every frame so check sees the latest text; registration also
		// needs an email containing @.
		correctRegistrazione = username != "" && password != "" && email != "" && email.Contains("@");
		correctLogin = username != "" && password != "";
		// Handles requests raised since the last frame before the form is processed.
		if(registra || logga){
			check();
		}
		if(mostra){

			//toglie eventuale spazio
			if(tk.text == " "){
				tk.text = "";
			}

			foreach(char c in tk.text){
				//cambiato focus passandolo da un campo all'altro
				
				//nuova linea
				if(c == '\n'){
					prev_focus = " ";
					if(focus == "username"){
						focus = "password";
					}else if(focus == "password"){
						focus = "email";
					}else if(focus == "email"){
						registra = true;
						check();
					}
					tk.text = "";
				}
			}
			//quando cambia l'entry o quando premo messaggio o invio
			if(focus != prev_focus || tocca){
				//in caso chiudo la tastiera perche non voglio usarla all avvio e poi la riapro
				if(tk.active){
					tk.active = false;
				}
				tocca = false;
				//carico il testo nella tastiera dal corrispondente
				if(focus == "email"){
					tk.text = email;
				}else if(focus == "password"){
					tk.text = password;
				}else{
					tk.text = username;
				}
				StartCoroutine(apri());
				prev_focus = focus;
			}
			// Username and password are capped at 8 characters by dropping the last one each
			// frame, so a 10-character paste shrinks to 8 over two frames.
			if(tk.text.Length > 8 && focus != "email"){
				tk.text = tk.text.Remove (tk.text.Length - 1);
			}
			// The keyboard text is written back into the focused field every frame.
			if(focus == "email"){
				email = tk.text;
			}else if(focus == "password"){
				password = tk.text;
			}else{
				username = tk.text;
			}
			if(bus){
				user_tit.set_color ( Color.red);
			}else{
				user_tit.set_color (Color.white);
			}
			// Empty fields are displayed as a single space.
			if(username.Length > 0){
				Username.aggiorna(username);
			}else{
				Username.aggiorna (" ");
			}

			
			if(bps){
				pass_tit.set_color ( Color.red);
			}else{
				pass_tit.set_color (Color.white);
			}
			if(password.Length > 0){
				Password.aggiorna(password);
			}else{
				Password.aggiorna (" ");
			}

			if(bem){
				email_tit.set_color ( Color.red);
			}else{
				email_tit.set_color (Color.white);
			}
			if(email.Length > 0){
				Email.aggiorna(email);
			}else{
				Email.aggiorna(" ");
			}

		}else{
			//disattivo la tastiera
			if(tk.active){
				tk.active = false;
			}

			// A dot is added every 0.65 s and reset on reaching four, so the loading text cycles
			// through 0 to 3 dots.
			tempo += Time.deltaTime;
			if(tempo > 0.65f){
				tempo = 0;
				punti += ".";
				if(punti == "...."){
					punti = "";
				}
			}

			//aggiorno il messaggio
			if(scrivi == vari.testi.Caricamento){
				Scrivi.aggiorna ( scrivi + punti);
			}else if(!Chiudi.inizializzato){
				chiudi.inizializza(ch,new Vector2(Finestra.pos.x,Finestra.pos.y+Finestra.y-vari.spazio),new Vector2(Finestra.x - vari.spazio*2 ,vari.spazio*3), Pivot.BottomCenter,Azione.Comparsa,Velocita.Media);
				chiudi.Collider(true,1.2f);

				Chiudi.inizializza(vari.testi.Chiudi,new Vector2(chiudi.pos.x ,chiudi.pos.y - chiudi.y/2), vari.spazio*0.8f, Pivot.Center, Azione.Comparsa, Velocita.Media);
				Scrivi.aggiorna ( scrivi );
			}

		}

		// Widgets present in every state are destroyed first, and the form widgets only if check
		// has not already destroyed them. attivo then goes false and the component removes itself.
		if(distruggi){
			X.distruggi();
			Finestra.distruggi();
			copri.distruggi();
			Scrivi.distruggi();
			chiudi.distruggi();
			Chiudi.distruggi();
			if(!distrutto_parziale){
				tk.active = false;

				reg.distruggi();
				log.distruggi();
				US.distruggi();
				Username.distruggi();
				user_tit.distruggi();
				PS.distruggi();
				Password.distruggi();
				pass_tit.distruggi();
				EM.distruggi();
				Email.distruggi();
				email_tit.distruggi();
				Registrati.distruggi();
				Loggati.distruggi();
			}
			attivo = false;
			Destroy(this);
		}
	}

	/// <summary>
	/// Clears old error marks, then either starts the requested server call or marks the missing
	/// fields.
	/// </summary>
	void check(){
		//tolgo eventuali errori
		bps=bus=bem=false;
		// Registration hides the form and shows loading before calling salva_utente. It then
		// closes the keyboard, destroys the form widgets and records that they are gone.
		if(correctRegistrazione && registra){
			//nascondo il modulo
			mostra = false;
			//mostro il caricamento
			scrivi = vari.testi.Caricamento;
			//registrazione (before the call: the answer may come back inside it)
			registr = true;
			//comincio il processo di salvataggio del'utente
			salva_utente(username,password,email);

			tk.active = false;
			//riabilito il menu
			attivo = false;

			reg.distruggi();
			log.distruggi();
			US.distruggi();
			Username.distruggi();
			user_tit.distruggi();
			PS.distruggi();
			Password.distruggi();
			pass_tit.distruggi();
			EM.distruggi();
			Email.distruggi();
			email_tit.distruggi();
			Registrati.distruggi();
			Loggati.distruggi();

			distruggi_parziale = false;
			distrutto_parziale = true;

		}else if(correctLogin && logga){
			// Login shows loading, starts authentication and then hides and destroys the form the
			// same way.
			scrivi = vari.testi.Caricamento;
			login(username,password);

			mostra = false;
			tk.active = false;	
			attivo = false;

			reg.distruggi();
			log.distruggi();
			US.distruggi();
			Username.distruggi();
			user_tit.distruggi();
			PS.distruggi();
			Password.distruggi();
			pass_tit.distruggi();
			EM.distruggi();
			Email.distruggi();
			email_tit.distruggi();
			Registrati.distruggi();
			Loggati.distruggi();

			distruggi_parziale = false;
			distrutto_parziale = true;
		}else{
			// Each missing field is marked, and focus goes to the first faulty one in username,
			// password, email order. Email is checked only for registration, where it also needs
			// an @.
			if(username == ""){
				bus = true;
				focus = "username";
			}
			if(password == ""){
				bps = true;
				if(!bus){
					focus = "password";
				}
			}
			//email non c'e
			if(email == "" || !email.Contains("@")){
				if(registra){
					bem = true;
					if(!bus && !bps){
						focus = "email";
					}
				}
			}
			// A prev_focus of " " makes Update reopen the keyboard on the field chosen above.
			prev_focus = " ";
		}
		// Both requests are cleared whatever the outcome, so a failed check waits for a new
		// request.
		logga = false;
		registra = false;
	}

	/// <summary>
	/// Creates the user through App42, with a Registrazione object receiving the server reply. A
	/// thrown exception whose text mentions EmailAddress switches the message to the invalid-email
	/// text.
	/// </summary>
	void salva_utente(string utente,string password,string email){
		ServiceAPI api = new ServiceAPI("<APP42_API_KEY>", "<APP42_SECRET_KEY>");   
		UserService userService = api.BuildUserService();
		try{   
			userService.CreateUser(utente,password,email,new Registrazione()); 
		}catch (System.Exception ex){   
			if(ex.ToString().Contains("EmailAddress")){
				scrivi = vari.testi.Email_non_valida;
			}
		}
		
	}
	/// <summary>
	/// Authenticates through App42; the reply arrives in a loggati object.
	/// </summary>
	void login(string utente,string password){
		ServiceAPI api = new ServiceAPI("<APP42_API_KEY>", "<APP42_SECRET_KEY>");   
		UserService userService = api.BuildUserService();
		userService.Authenticate(utente,password,new loggati()); 
	}

	/// <summary>
	/// Has no reference to the dialog, so it reports through the static fields of user, vari, fine
	/// and PlayerPrefs, which Update reads on later frames.
	/// </summary>
	public class loggati : App42CallBack {
		// OnSuccess is Automatic called when server response for authenticate api is success.
		public void  OnSuccess (object response){
			User user = (User)response;


			//setto variabile di online
			ok=true;
			//comincio la scena di fine
			arrivato=true;


			//salvo tutto su prefer
			vari.username = user.GetUserName();
			// Capitalises the first letter before saving under the nome key, e.g. "mario" becomes
			// "Mario".
			string first = vari.username[0].ToString();
			first = first.ToUpper();
			vari.username = first + vari.username.Substring(1);
			PlayerPrefs.SetString("nome",vari.username);

			PlayerPrefs.SetString("pass",user.GetPassword());

			scrivi = vari.testi.Autenticato;


			// Online best score and rank are reset to 0 and "8000" both in PlayerPrefs and in
			// fine's fields, and classifica_arrivata is cleared.
			PlayerPrefs.SetInt("max_online",0);
			PlayerPrefs.SetString("rank_online","8000");
			//riaccedo alla classifica
			fine.classifica_arrivata=false;
			fine.Punti_online = "0";
			fine.Pos_utente="8000";
			
		}//OnSuccess
		// Called back on any error that may happen during Server API call.
		// Exception object is passed containing what went wrong in the server request
		public void  OnException (System.Exception e){
			// Handle Exception
			if(e.ToString().Contains("match")){
				// Exception text containing match shows the wrong-data message; any other failure
				// shows the generic error.
				scrivi = vari.testi.Dati_errati;
			}else{
				scrivi = vari.testi.Errore;
			}



			
		}//OnException
	}// App42CallBack

	//classi che reagiscono alle chiamate server
	public class Registrazione : App42CallBack {
		// OnSuccess is Automatic called when server response for createUser api is success.
		public void  OnSuccess (object response){
			// Stores the name, password and online reset the same way as loggati.OnSuccess. The
			// registered message appears only when check has set registr.
			User user = (User)response;

			ok=true;
			arrivato=true;

			//salvo tutto su prefer
			vari.username = user.GetUserName();
			string first = vari.username[0].ToString();
			first = first.ToUpper();
			vari.username = first + vari.username.Substring(1);
			PlayerPrefs.SetString("nome",vari.username);
			PlayerPrefs.SetString("pass",user.GetPassword());
			if(registr){
				scrivi = vari.testi.Registrato;
			}

			//azzero il massimo online
			fine.classifica_arrivata=false;
			PlayerPrefs.SetInt("max_online",0);
			PlayerPrefs.SetString("rank_online","8000");
			fine.Punti_online = "0";
			fine.Pos_utente="8000";

		}//OnSuccess
		// Called back on any error that may happen during Server API call.
		// Exception object is passed containing what went wrong in the server request
		public void  OnException (System.Exception e){
			// Handle Exception



					if(e.ToString().Contains("emailId")){
						// Checked in order: text mentioning emailId takes priority over Username,
						// and anything else shows the generic error.
						scrivi = vari.testi.Email_esistente;
					}else if(e.ToString().Contains("Username")){
						scrivi = vari.testi.Utente_esistente;
					}else{
						scrivi = vari.testi.Errore;
					}

			
		}//OnException
	}// App42CallBack

}
