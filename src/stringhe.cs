/*
 * Holds the interface texts in four languages. The lingua struct has one string field per text,
 * and each static factory fills every field for one language and returns the struct by value.
 * Callers read fields by name, so each field stands for a place on screen. Some texts are split
 * across two fields, and each language fills the pair with whatever words read correctly in that
 * order.
 */
using UnityEngine;

public class stringhe : MonoBehaviour {

    /// <summary>
    /// A struct local must have every field assigned before it is returned, so a field added here
    /// has to be set in all four factories, or they stop compiling.
    /// </summary>
    public struct lingua
    {
        /// <summary>
        /// Record/personale, Punteggio/partita and
        /// Sei_sicuro_di_voler_acquistare_questa/macchina_per_500_crediti are two-part texts; their
        /// names follow the Italian word order, not the meaning in other languages.
        /// </summary>
        public string destra, sinistra, Record, personale, Punteggio, partita, classifica_mondiale, Registrati_per_visualizzare, la_tua_posizione, Registrati, Riprova, Logout, Registrati_login, username_max
        , pass_max, Caricamento, Email_esistente, Utente_esistente, Errore, Registrato, Dati_errati, Autenticato, Email_non_valida, Chiudi, Login, recensisci_per_ecc, recensisci, NO, OK, Rimanda, SI, Sei_sicuro_di_voler_acquistare_questa, macchina_per_500_crediti,schivato;

    }

    /// <summary>
    /// Italian set; its two purchase-prompt lines equal the literal text of the shop's confirmation
    /// dialog.
    /// </summary>
    public static stringhe.lingua italiano()
    {
        stringhe.lingua uno;
        uno.sinistra = "sinistra";
        uno.destra = "destra";
        // First half of a two-part label: Italian shows "Record" then "Personale".
        uno.Record = "Record";
        uno.personale = "Personale";
        uno.Punteggio = "Punteggio";
        uno.partita = "Partita";
        uno.classifica_mondiale = "Classifica mondiale";
        uno.Registrati_per_visualizzare = "Registrati per visualizzare";
        uno.la_tua_posizione = "la tua posizione";
        uno.Registrati = "Registrati";
        uno.Riprova = "Riprova";
        uno.Logout = "Logout";
        uno.Registrati_login = "Registrati / Login";
        uno.username_max = "Username (Max. 8 car.)";
        uno.pass_max = "Password (Max. 8 car.)";
        uno.Caricamento = "Caricamento";
        uno.Email_esistente = "Email esistente";
        uno.Utente_esistente = "Utente esistente";
        uno.Errore = "Errore";
        uno.Registrato = "Registrato!";
        uno.Dati_errati = "Dati errati";
        uno.Autenticato = "Autenticato!";
        uno.Email_non_valida = "Email non valida";
        uno.Chiudi = "Chiudi";
        uno.Login = "Login";
        uno.recensisci_per_ecc = "Ti piace il gioco? Recensiscilo per aiutarci!";
        uno.recensisci = "Recensisci!";
        uno.NO = "NO";
        uno.OK = "OK!";
        uno.Rimanda = "Rimanda";
        uno.SI = "SI";
        uno.Sei_sicuro_di_voler_acquistare_questa = "Sei sicuro di voler acquistare questa";
        uno.macchina_per_500_crediti = "macchina per 500 crediti?";
        uno.schivato = "Schivato!";
        return uno;
    }

    /// <summary>
    /// English set; "Your"/"record" and "Game"/"score" show that pair fields are positions, so the
    /// first field may hold a word unrelated to its name.
    /// </summary>
    public static stringhe.lingua inglese()
    {
        stringhe.lingua uno;
        uno.sinistra = "left";
        uno.destra = "right";
        uno.Record = "Your";
        uno.personale = "record";
        uno.Punteggio = "Game";
        uno.partita = "score";
        uno.classifica_mondiale = "Global Ranking";
        uno.Registrati_per_visualizzare = "Sign up to show";
        uno.la_tua_posizione = "your position";
        uno.Registrati = "Sign up";
        uno.Riprova = "Try again";
        uno.Logout = "Sign out";
        uno.Registrati_login = "Sign up / Log in";
        uno.username_max = "Username (Max. 8 char.)";
        uno.pass_max = "Password (Max. 8 char.)";
        uno.Caricamento = "Loading";
        uno.Email_esistente = "Existing email";
        uno.Utente_esistente = "Existing user";
        uno.Errore = "Error";
        uno.Registrato = "Registered!";
        uno.Dati_errati = "Wrong data";
        uno.Autenticato = "Logged in!";
        uno.Email_non_valida = "Email not valid";
        uno.Chiudi = "Close";
        uno.Login = "Log in";
        uno.recensisci_per_ecc = "Do you like the game? Rate it to help us!";
        uno.recensisci = "Rate it!";
        uno.NO = "NO";
        uno.OK = "OK!";
        uno.Rimanda = "Later";
        uno.SI = "YES";
        // The price of 500 is written into the text itself, in every language.
        uno.Sei_sicuro_di_voler_acquistare_questa = "Are you sure you wanna buy this car";
        uno.macchina_per_500_crediti = "for 500 credits?";
        uno.schivato = "Near Miss!";
        return uno;
    }


    /// <summary>
    /// Finnish set; its purchase prompt splits differently, with the car in the first line and only
    /// the price in the second.
    /// </summary>
    public static stringhe.lingua finlandese()
    {
        stringhe.lingua uno;
        uno.sinistra = "vasen";
        uno.destra = "oikea";
        uno.Record = "Sinun";
        uno.personale = "Ennätys";
        uno.Punteggio = "Pelin";
        uno.partita = "tulos";
        uno.classifica_mondiale = "Maailmanlaajuinen Sijoitus";
        uno.Registrati_per_visualizzare = "Rekisteröidy nähdäksesi";
        uno.la_tua_posizione = "sijoituksesi";
        uno.Registrati = "Rekisteröidy";
        uno.Riprova = "Yritä uudestaan";
        uno.Logout = "Kirjaudu ulos";
        uno.Registrati_login = "Rekisteröidy / Kirjaudu sisään";
        uno.username_max = "Käyttäjänimi (Max. 8 kirj.)";
        uno.pass_max = "Salasana (Max. 8 kirj.)";
        uno.Caricamento = "Ladataan";
        uno.Email_esistente = "Nykyinen sähköposti";
        uno.Utente_esistente = "Nykyinen käyttäjä";
        uno.Errore = "Virhe";
        uno.Registrato = "Rekisteröity!";
        uno.Dati_errati = "Väärät tiedot";
        uno.Autenticato = "Kirjauduttu sisään!";
        uno.Email_non_valida = "Sähköposti ei kelpaa";
        uno.Chiudi = "Sulje";
        uno.Login = "Kirjaudu sisään";
        uno.recensisci_per_ecc = "Pidätkö pelistä? Arvostele se auttaaksesi meitä!";
        uno.recensisci = "Arvostele se!";
        uno.NO = "EI";
        uno.OK = "OK!";
        uno.Rimanda = "Myöhemmin";
        uno.SI = "YKSI";
        uno.Sei_sicuro_di_voler_acquistare_questa = "Haluat ostaa tämän auton";
        uno.macchina_per_500_crediti = "500 krediittiä?";
        uno.schivato = "väisti!";
        return uno;
    }

    /// <summary>
    /// French set, filled in the same field order as the other three.
    /// </summary>
    public static stringhe.lingua francese()
    {
        stringhe.lingua uno;
        uno.sinistra = "gauche";
        uno.destra = "droit";
        uno.Record = "Record";
        uno.personale = "personnel";
        uno.Punteggio = "Score de";
        uno.partita = "jeu";
        uno.classifica_mondiale = "Classement mondial";
        uno.Registrati_per_visualizzare = "Enregistré pour voir";
        uno.la_tua_posizione = "votre position";
        uno.Registrati = "Enregistré";
        uno.Riprova = "Réessayer";
        uno.Logout = "Déconnexion";
        uno.Registrati_login = "Enregistré / Connexion";
        uno.username_max = "Username (Max. 8 cour.)";
        uno.pass_max = "Password (Max. 8 cour.)";
        uno.Caricamento = "Chargement";
        uno.Email_esistente = "Email existant";
        uno.Utente_esistente = "Username existant";
        uno.Errore = "Erreur";
        uno.Registrato = "Inscrit!";
        uno.Dati_errati = "Données incorrect";
        uno.Autenticato = "Authentifié!";
        uno.Email_non_valida = "Email invalide";
        uno.Chiudi = "Proche";
        uno.Login = "Connexion";
        uno.recensisci_per_ecc = "Aimez-vous le jeu? Évaluez le jeu pour nous aider!";
        uno.recensisci = "Évaluez!";
        uno.NO = "NON";
        uno.OK = "OK!";
        uno.Rimanda = "Renvoyer";
        uno.SI = "OUI";
        uno.Sei_sicuro_di_voler_acquistare_questa = "Etes-vous sûr que vous voulez acheter";
        uno.macchina_per_500_crediti = "cette voiture pour 500 crédits?";
        uno.schivato = "Esquivé!";
        return uno;
    }
}
