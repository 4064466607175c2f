// The screens around the race: game-over panel, account form, credits, review dialog and shop,
// driven through the host as a player would.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using Xunit;

public class SchermateTest
{
	// A race crashed at a known score, run until the game-over panel has faded in.
	static Ospite Schianto(int punti, System.Action prefs = null)
	{
		Ospite o = Aiuto.Corsa(30, prefs);
		auto.punti = punti;
		auto.tozza("x");
		o.Frames(70);
		return o;
	}

	// Types each field of the account form and Enter, then waits for the keyboard to reopen.
	static void Scrivi(Ospite o, params string[] campi)
	{
		foreach(string c in campi)
		{
			o.Type(c);
			o.Enter();
			o.Frames(30);
		}
	}

	[Fact]
	public void FinePartita_PunteggioRecordSoldiERiprovaConPubblicita()
	{
		Ospite o = Aiuto.Corsa(30, () => PlayerPrefs.SetInt("record", 100));
		vari.soldi = 42;
		auto.punti = 120;
		auto.tozza("x");
		o.Frames(70);
		Assert.Equal(2, Regex.Matches(o.Schermo(), "\"120\" \\[").Count);
		Assert.Equal(120, PlayerPrefs.GetInt("record"));
		// Money is read back with GetString, so the "soldi" pref holds the amount as text and not
		// as an int.
		Assert.Equal("42", PlayerPrefs.GetString("soldi"));
		// The first retry shows no ad, then one every fourth.
		for(int i = 0; i != 5; i++)
		{
			Aiuto.Tocca(o, "button riprova", 60);
			Assert.Equal("citta", Engine.LevelName);
			Assert.False(auto.stop);
			Assert.Equal(0, auto.punti);
			// Integer division traces the ad count: for i = 0 to 3, i / 4 is 0, and at i = 4 it
			// becomes 1, so the fifth retry is the first to log ShowAd.
			Assert.Equal(i / 4, Engine.Log.Count(l => l == "AdBuddizBinding.ShowAd"));
			// A tap at 360,700 and a fresh crash with 70 frames bring back the game-over state for
			// the next pass of the loop.
			o.Tap(360, 700);
			auto.tozza("x");
			o.Frames(70);
		}
	}

	[Fact]
	public void FinePartita_RecordNonScendeERiprovaSoloAPannelloComparso()
	{
		// The saved record of 500 must survive a crash, so the record never drops to a lower
		// score.
		Ospite o = Aiuto.Corsa(30, () => PlayerPrefs.SetInt("record", 500));
		auto.tozza("x");
		// Only 2 frames pass, so the retry tap arrives before the panel has appeared and is
		// ignored, leaving auto.stop true.
		o.Frames(2);
		Aiuto.Tocca(o, "button riprova", 60);
		Assert.True(auto.stop);
		Assert.Equal(500, PlayerPrefs.GetInt("record"));
		Assert.Contains("\"500\" [", o.Schermo());
	}

	[Fact]
	public void Account_RegistrazioneClassificaEUscita()
	{
		// Resetting the service keeps an account created by another test from turning this sign-up
		// into an "Existing user" reply.
		ServiceAPI.Reset();
		Ospite o = Schianto(120);
		Aiuto.Tocca(o, "button registrati", 30);
		Scrivi(o, "mario", "pw", "m@x.it");
		Assert.Contains("\"Registered!\"", o.Schermo());
		// The name typed as "mario" comes back capitalised, both in vari.username and in the
		// "nome" pref.
		Assert.Equal("Mario", vari.username);
		Assert.Equal("Mario", PlayerPrefs.GetString("nome"));
		Aiuto.Tocca(o, "button x", 30);
		string s = o.Schermo();
		Assert.Contains("\"Sign out\"", s);
		// After the form closes, the leaderboard row shows the new user in first place, with two
		// spaces after "#1".
		Assert.Contains("\"#1  Mario\"", s);
		// Tapping registrati again while signed in signs out, which empties the username and
		// brings back the sign-up prompt.
		Aiuto.Tocca(o, "button registrati", 30);
		Assert.Equal("", vari.username);
		Assert.Contains("\"Sign up to show\"", o.Schermo());
	}

	[Fact]
	public void Account_CampiVuotiSegnatiSenzaChiamare()
	{
		ServiceAPI.Reset();
		Ospite o = Schianto(120);
		Aiuto.Tocca(o, "button registrati", 30);
		// Submitting with every field empty turns each label #FF0000 and keeps the registra button
		// on screen.
		Aiuto.Tocca(o, "button registra", 30);
		string s = o.Schermo();
		foreach(string t in new[] { "Username", "Password", "Email" })
			Assert.Matches("\"" + t + "\" \\[[^\\]]*\\] #FF0000", s);
		Assert.Contains("button registra ", s);
		// Only what is still empty stays marked.
		Scrivi(o, "mario", "pw");
		Aiuto.Tocca(o, "button registra", 30);
		s = o.Schermo();
		Assert.Matches("\"Email\" \\[[^\\]]*\\] #FF0000", s);
		Assert.DoesNotMatch("\"Username\" \\[[^\\]]*\\] #FF0000", s);
		Assert.Equal("", vari.username);
	}

	/// <summary>
	/// This callback ignores both outcomes and exists only to satisfy CreateUser when seeding the
	/// existing account.
	/// </summary>
	class Nessuno : App42CallBack
	{
		public void OnSuccess(object r) {}
		public void OnException(System.Exception e) {}
	}

	[Theory]
	[InlineData("registra", "Email not valid", "", "luigi", "pw", "a@b")]
	[InlineData("registra", "Existing user", "", "mario", "pw", "l@x.it")]
	[InlineData("registra", "Existing email", "", "luigi", "pw", "m@x.it")]
	[InlineData("logga", "Wrong data", "", "mario", "zz")]
	[InlineData("logga", "Logged in!", "Mario", "mario", "pw")]
	public void Account_RisposteDelCloud(string pulsante, string messaggio, string utente, params string[] campi)
	{
		ServiceAPI.Reset();
		new ServiceAPI("", "").BuildUserService().CreateUser("mario", "pw", "m@x.it", new Nessuno());
		Ospite o = Schianto(120);
		Aiuto.Tocca(o, "button registrati", 30);
		Scrivi(o, campi);
		// With three fields, the Enter after the email already submits the form, so only the
		// two-field login rows need an explicit button tap.
		if(campi.Length < 3)
			Aiuto.Tocca(o, "button " + pulsante, 30);
		Assert.Contains("\"" + messaggio + "\"", o.Schermo());
		// Only the successful login sets the username, and it comes back as "Mario".
		Assert.Equal(utente, vari.username);
	}

	[Fact]
	public void Credits_InfoApreEIndietroChiude()
	{
		Ospite o = Aiuto.Citta();
		Aiuto.Tocca(o, "button info", 60);
		// Opening the credits also sets auto.pausa, and closing them clears both flags.
		Assert.True(credits.attivo);
		Assert.True(auto.pausa);
		Assert.Contains("\"Thanks\"", o.Schermo());
		Aiuto.Tocca(o, "button indietro", 120);
		Assert.False(credits.attivo);
		Assert.False(auto.pausa);
		Assert.DoesNotContain("\"Thanks\"", o.Schermo());
	}

	static bool Dialogo()
	{
		// The review dialog counts as shown when an "OK!" button is among the GUI elements.
		return Engine.Gui.Any(g => g.kind == "button" && g.text == "OK!");
	}

	[Fact]
	public void Recensione_AllaQuartaApertura_OkApreLoStoreENonRichiede()
	{
		// Each new Ospite gets the same temp file, so the launch count carries over from one
		// instance to the next.
		string file = Path.GetTempFileName();
		try
		{
			Ospite o = null;
			for(int i = 1; i <= 4; i++)
			{
				o = new Ospite("en", file, 1);
				o.Frames(300);
				// Launches 1 to 3 show no dialog, and only the fourth does.
				Assert.Equal(i == 4, Dialogo());
			}
			// The English dialog asks in English.
			Assert.Contains(Engine.Gui, g => g.kind == "label" && g.text == "Do you like the game? Rate it to help us!");
			Aiuto.Tocca(o, "gui button \"OK!\"", 5);
			Assert.Single(Engine.Log, l => l.StartsWith("Application.OpenURL market://"));
			Assert.False(Dialogo());
			// After OK, a further launch on the same file must not ask again.
			new Ospite("en", file, 1).Frames(300);
			Assert.False(Dialogo());
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Theory]
	[InlineData("Later", true)]
	[InlineData("NO", false)]
	public void Recensione_RimandaRichiedeAllaProssima(string pulsante, bool ancora)
	{
		string file = Path.GetTempFileName();
		try
		{
			Ospite o = new Ospite("en", file, 1);
			// With "partite" set to 3, this launch behaves like the fourth launch of the previous
			// test and shows the dialog.
			PlayerPrefs.SetInt("partite", 3);
			o.Frames(300);
			Aiuto.Tocca(o, "gui button \"" + pulsante + "\"", 5);
			Assert.False(Dialogo());
			new Ospite("en", file, 1).Frames(300);
			// "Later" asks again at the next launch, while "NO" does not.
			Assert.Equal(ancora, Dialogo());
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void Negozio_ScorreCompraETornaConLaNuovaAuto()
	{
		// 600 coins buy car 1, and 100 remain afterwards, so the price traced here is 500.
		Ospite o = Aiuto.Citta("en", () => PlayerPrefs.SetString("soldi", "600"));
		Aiuto.Tocca(o, "button carrello", 90);
		Assert.Equal("negozio", Engine.LevelName);
		Aiuto.Tocca(o, "box Next", 5);
		// Next goes from 0 to 1 and then wraps back to 0, and Prev from 0 goes to 1, so the shop
		// cycles through two entries.
		Assert.Equal(1, interfaccia_negozio.n);
		Aiuto.Tocca(o, "box Next", 5);
		Assert.Equal(0, interfaccia_negozio.n);
		Aiuto.Tocca(o, "box Prev", 120);
		Assert.Equal(1, interfaccia_negozio.n);
		Aiuto.Tocca(o, "box 1(Clone)", 30);
		Aiuto.Tocca(o, "button Si", 30);
		Assert.Equal(100, vari.soldi);
		Assert.Equal(1, PlayerPrefs.GetInt("macchina1"));
		Assert.Equal("100", PlayerPrefs.GetString("soldi"));
		Assert.Matches(@"box 1\(Clone\) \[[^\]]*\] Sold\n", o.Schermo());
		Aiuto.Tocca(o, "button x", 90);
		Assert.Equal("citta", Engine.LevelName);
		// Leaving with x after the purchase stores selection 1, and the city then spawns "Auto
		// 1(Clone)".
		Assert.Equal(1, PlayerPrefs.GetInt("selezionato_negozio"));
		Assert.Equal("Auto 1(Clone)", Aiuto.Auto().name);
	}

	[Theory]
	[InlineData("600", "Sei sicuro di voler acquistare questa", "No")]
	[InlineData("100", "Non hai abbastanza crediti per", "Ok")]
	public void Negozio_AnnullaOSenzaSoldiEUscitaSenzaComprare(string soldi, string messaggio, string pulsante)
	{
		// With 600 coins the confirmation appears and "No" cancels it; with 100 coins, below the
		// 500 traced above, the not-enough message appears and "Ok" closes it.
		Ospite o = Aiuto.Citta("en", () => PlayerPrefs.SetString("soldi", soldi));
		Aiuto.Tocca(o, "button carrello", 90);
		Aiuto.Tocca(o, "box Next", 120);
		Aiuto.Tocca(o, "box 1(Clone)", 30);
		Assert.Contains("\"" + messaggio + "\"", o.Schermo());
		Aiuto.Tocca(o, "button " + pulsante, 30);
		Assert.DoesNotContain("\"" + messaggio + "\"", o.Schermo());
		// In both rows the money stays as it was and "macchina1" stays 0.
		Assert.Equal(soldi, vari.soldi.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("macchina1"));
		Aiuto.Tocca(o, "button x", 90);
		// Leaving without buying sets the browsed index back to 0, and the city keeps "Auto
		// 0(Clone)".
		Assert.Equal(0, interfaccia_negozio.n);
		Assert.Equal("Auto 0(Clone)", Aiuto.Auto().name);
	}

	[Fact]
	public void Interfaccia_SoldiPuntiEPoteriSeguonoVariSoldi()
	{
		Ospite o = Aiuto.Corsa(60);
		// The race is paused so that punti stays fixed while the screen is compared with
		// auto.punti.
		auto.pausa = true;
		// Each case sets a balance and the colour expected for each power button: at 100 both are
		// red, at 250 clessidra is green, and at 300 both are green.
		foreach(var c in new[] { new { soldi = 100, clessidra = "rosso", invisibile = "rosso" },
			new { soldi = 250, clessidra = "verde", invisibile = "rosso" }, new { soldi = 300, clessidra = "verde", invisibile = "verde" } })
		{
			vari.soldi = c.soldi;
			o.Frames(2);
			string s = o.Schermo();
			Assert.Contains("\"" + c.soldi + "\" [", s);
			Assert.Contains("\"" + (int)auto.punti + "\" [", s);
			// The pattern requires the coloured sprite line to be followed directly by the
			// indented button line of the same power.
			Assert.Matches("sprite " + c.clessidra + " [^\\n]*\\n  button clessidra ", s);
			Assert.Matches("sprite " + c.invisibile + " [^\\n]*\\n  button invisibile ", s);
		}
	}
}
