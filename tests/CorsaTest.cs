// The race: start and loading, driving, traffic and scenery, collisions, power-ups, pause and Escape,
// then the rules these rest on.
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using UnityEngine;
using Xunit;

public class CorsaTest
{
	/// <summary>
	/// Lane centre x values. InCorsia accepts anything within 0.01 of one of them, and the
	/// traffic-pattern test expects trucks on entries 1 and 2.
	/// </summary>
	static readonly float[] corsie = { -13.16f, -4.49f, 4.06f, 12.98f };

	// citta with no traffic (so nothing but what a test places can hit the car), then the race started.
	static Ospite Libera(int n, System.Action prefs = null)
	{
		Ospite o = Aiuto.Citta("en", prefs);
		// Traffic is switched off before the tap that starts the race. After that, only objects a
		// test places with Metti can meet the car.
		GameObject.Find("Traffico").SetActive(false);
		o.Tap(360, 700);
		o.Frames(n);
		return o;
	}

	// A registered traffic prefab placed in the car's lane, dz ahead of its front.
	static GameObject Metti(string prefab, float dz)
	{
		GameObject p = (GameObject)Resources.Load("Prefabs/Traffico/" + prefab, typeof(GameObject));
		Vector3 c = Aiuto.Auto().transform.position;
		// The prefab keeps its own y, while x and z come from the car. A clone without a parent
		// has local values equal to world values, so this is where it lands.
		return (GameObject)Object.Instantiate(p, new Vector3(c.x, p.transform.position.y, c.z + dz), Quaternion.identity);
	}

	static GameObject[] Urti(string nome)
	{
		// The name must match exactly, so a clone that still carries the "(Clone)" suffix is not
		// counted.
		return Engine.Objects.Where(g => g.name == nome && g.GetComponent<urti>() != null && g.activeInHierarchy).ToArray();
	}

	static bool InCorsia(GameObject g)
	{
		return corsie.Any(x => Mathf.Abs(g.transform.position.x - x) < 0.01f);
	}

	[Fact]
	public void Avvio_CittaNellaLinguaLettereENuvola()
	{
		// Resetting the scoreboard first means the Saved checks below count only the four launches
		// made in this test.
		ServiceAPI.Reset();
		int aperto = 0;
		foreach(string[] l in new[] { new[] { "en", "left" }, new[] { "it", "sinistra" }, new[] { "fi", "vasen" }, new[] { "fr", "gauche" } })
		{
			// The value is copied so the lambda captures this launch's count and not the variable
			// the loop keeps updating. Each launch starts with prefs in memory, so the count saved
			// by the previous launch is written back before its frames run. The first launch
			// writes nothing.
			int a = aperto;
			Ospite o = Aiuto.Citta(l[0], () => { if(a != 0) PlayerPrefs.SetInt("aperto", a); });
			Assert.Contains("\"" + l[1] + "\" [", o.Schermo());
			aperto = PlayerPrefs.GetInt("aperto");
		}
		Assert.Equal(256, draw.lettere.Length);
		for(int i = 0; i != 256; i++)
			Assert.Equal(i.ToString(), draw.lettere[i].name);
		// With four launches, the first is expected to save one score of -10 under
		// "ApertoPrimaVolta". The other three save -15 each under "Aperto".
		Assert.Equal(new double[] { -10 }, ScoreBoardService.Saved(Carica_gioco.gioco, "ApertoPrimaVolta"));
		Assert.Equal(new double[] { -15, -15, -15 }, ScoreBoardService.Saved(Carica_gioco.gioco, "Aperto"));
	}

	[Fact]
	public void Guida_PartenzaVelocitaCorsieFrenoESpostamentoDelMondo()
	{
		Ospite o = Aiuto.Citta();
		GameObject.Find("Traffico").SetActive(false);
		o.Frames(30);
		// After 30 frames with no touch, the race has not started and the speed is still 0.
		Assert.False(auto.parti);
		Assert.Equal(0, auto.velocita);
		// A touch on the lower left starts the race; below 55 it changes no lane.
		o.Tap(120, 700);
		Assert.True(auto.parti);
		Assert.Equal(3, auto.corsia);
		// A brake at the start, released: the next braking measures its own speed.
		o.Hold(240, 100, 5);
		o.Frames(600);
		Assert.Equal(230, auto.velocita);
		Assert.True(auto.punti > 100);
		// Taps at x 120 lower the lane by one (3 → 2 → 1), and a tap at x 360 raises it back to 2.
		o.Tap(120, 700);
		Assert.Equal(2, auto.corsia);
		o.Tap(120, 700);
		Assert.Equal(1, auto.corsia);
		o.Tap(360, 700);
		Assert.Equal(2, auto.corsia);
		// A 30-frame hold high on the screen is expected to slow the car below 225 without
		// changing its lane.
		o.Hold(240, 100, 30);
		Assert.True(auto.velocita < 225);
		Assert.Equal(2, auto.corsia);

		// The car and the world just before z 40000.
		Transform car = Aiuto.Auto().transform, mondo = GameObject.Find("Mondo").transform;
		// The car and the world are moved together so the car sits at z 39990. After 30 frames,
		// the world is expected to be exactly 20000 lower and the car between z 20000 and 20200.
		Vector3 salto = new Vector3(0, 0, 39990 - car.position.z);
		car.position += salto;
		mondo.position += salto;
		float m = mondo.position.z;
		o.Frames(30);
		Assert.Equal(m - 20000, mondo.position.z);
		Assert.InRange(car.position.z, 20000, 20200);
		// After the shift, some road piece must still lie more than 100 ahead of the car.
		Assert.Contains(Engine.Objects, g => g.GetComponent<Genera_strada>() != null && g.transform.position.z > car.position.z + 100);
	}

	[Fact]
	public void Traffico_RigheNelleCorsieMedioOltre1400EScenario()
	{
		// The easy patterns hold no trucks; the medium ones, due past 1400 points, do.
		Ospite o = Aiuto.Corsa(300);
		Assert.Empty(Urti("camion"));
		o = Aiuto.Citta();
		// Points are set to 1500 before the tap, so the medium patterns (due past 1400) can come
		// up as soon as the race starts.
		auto.punti = 1500;
		o.Tap(360, 700);
		o.Frames(300);
		Assert.False(auto.stop);
		float z = Aiuto.Auto().transform.position.z;
		// Coins are found by their urti flag, not by name.
		GameObject[] berline = Urti("berlina"), camion = Urti("camion"), monete = Engine.Objects.Where(g => g.GetComponent<urti>() != null && g.GetComponent<urti>().moneta).ToArray();
		Assert.NotEmpty(berline);
		Assert.NotEmpty(camion);
		Assert.NotEmpty(monete);
		Assert.All(berline.Concat(camion).Concat(monete), g => Assert.True(InCorsia(g)));
		// At least one truck must still be more than 100 ahead, showing that rows keep being
		// placed in front of the car.
		Assert.Contains(camion, g => g.transform.position.z > z + 100);

		// Road pieces and both rows of buildings: some ahead, some passed; the first road piece is gone.
		float[] strada = Engine.Objects.Where(g => g.GetComponent<Genera_strada>() != null).Select(g => g.transform.position.z).ToArray();
		Assert.True(strada.Max() > z + 600);
		Assert.True(strada.Min() > 0);
		// No logged exception is allowed while the road and buildings are generated.
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
		foreach(string riga in new[] { "Edifici destra", "Edifici sinistra" })
		{
			float[] edifici = GameObject.Find(riga).transform.Cast<Transform>().Where(t => t.name == "Edificio").Select(t => t.position.z).ToArray();
			Assert.True(edifici.Max() > z + 600, riga);
			Assert.True(edifici.Min() < z, riga);
		}
	}

	[Fact]
	public void Urti_MonetaSchivatoInvisibileEIncidente()
	{
		Ospite o = Libera(60);
		// Escape pauses a running race (see the pause test). The assertions below still expect
		// pickups and crashes to register while it is paused.
		o.Escape();
		float punti = auto.punti;
		Metti("Moneta", -1);
		o.Frames(2);
		Assert.Equal(1, vari.soldi);
		// One coin is expected to give one unit of money and 10 points.
		Assert.Equal(punti + 10, auto.punti, 3);

		// Just ahead of the car in its lane: a near miss, rewarded after 0.15 s.
		GameObject b = Metti("Berlina 1", 1);
		o.Frames(15);
		// The near miss adds two units of money and 20 points, so the totals go from 1 and +10 to
		// 3 and +30.
		Assert.Equal(3, vari.soldi);
		Assert.Equal(punti + 30, auto.punti, 3);
		Assert.Contains("\"Near Miss!\"", o.Schermo());

		// Invisible, the car drives through it.
		auto.invisibile = true;
		o.Escape();
		o.Frames(60);
		Assert.False(auto.stop);
		// The car's rear (its z minus lunghezza) must be more than 4.5 past the sedan, so the car
		// has driven through it.
		Assert.True(Aiuto.Auto().transform.position.z - auto.lunghezza > b.transform.position.z + 4.5f);

		auto.invisibile = false;
		// The sedan is placed 1 behind the car's position, where it is expected to stop the car
		// within 3 frames.
		b.transform.position = Aiuto.Auto().transform.position - new Vector3(0, 0, 1);
		o.Frames(3);
		Assert.True(auto.stop);
		Assert.Equal(0, auto.velocita);
		Assert.NotNull(Camera.main.gameObject.GetComponent<fine>());
		Assert.Contains("\"Try again\"", o.Schermo());
	}

	[Fact]
	public void Poteri_ClessidraInvisibilitaESoldiInsufficienti()
	{
		// 500 coins are stored before launch. The hourglass then costs 200 (500 → 300) and
		// invisibility costs 300 (300 → 0).
		Ospite o = Libera(60, () => PlayerPrefs.SetString("soldi", "500"));
		Aiuto.Tocca(o, "button clessidra");
		Assert.Equal(300, vari.soldi);
		Assert.Equal(0.5f, Time.timeScale);
		Aiuto.Tocca(o, "button invisibile");
		Assert.Equal(0, vari.soldi);
		Assert.True(auto.invisibile);
		o.Escape();
		// After 900 frames, both effects are expected to be over: the time scale is back to 1 and
		// invisibility is off.
		o.Frames(900);
		Assert.Equal(1, Time.timeScale);
		Assert.False(auto.invisibile);
		// With no coins left neither power-up starts.
		Aiuto.Tocca(o, "button clessidra");
		Aiuto.Tocca(o, "button invisibile");
		o.Frames(10);
		Assert.Equal(0, vari.soldi);
		Assert.Equal(1, Time.timeScale);
		Assert.False(auto.invisibile);
	}

	[Fact]
	public void Pausa_PulsanteEscapeCreditsModuloEUscita()
	{
		Ospite o = Aiuto.Citta();
		GameObject.Find("Traffico").SetActive(false);
		Aiuto.Tocca(o, "button info");
		Assert.True(credits.attivo);
		// Escape closes the credits and must not end the app while they are open.
		o.Escape();
		o.Frames(90);
		Assert.False(credits.attivo);
		Assert.False(o.Finito);

		o.Tap(360, 700);
		o.Frames(60);
		Aiuto.Tocca(o, "button pausa");
		Assert.True(auto.pausa);
		Aiuto.Tocca(o, "button play");
		Assert.False(auto.pausa);
		// Escape is expected to toggle the pause just like the pause and play buttons do.
		o.Escape();
		Assert.True(auto.pausa);
		o.Escape();
		Assert.False(auto.pausa);

		Metti("Berlina 1", -1);
		o.Frames(90);
		Assert.True(auto.stop);
		Aiuto.Tocca(o, "button registrati");
		Assert.True(user.attivo);
		// Escape closes the registration form without quitting.
		o.Escape();
		o.Frames(5);
		Assert.False(user.attivo);
		Assert.False(o.Finito);

		o = Aiuto.Citta();
		// Escape in citta with nothing open ends the app, and the host logs the Application.Quit
		// call.
		o.Escape();
		Assert.True(o.Finito);
		Assert.Contains("Application.Quit", Engine.Log);
	}

	[Fact]
	public void Funzioni_CaricaFermaAlPrimoMancante()
	{
		// A host is created with no frames run, only so that resources can be loaded.
		new Ospite("en", null, 1);
		// Materials 1 to 3 exist, 4 does not, and 5 is registered here. Loading stops at 4, so the
		// result holds three materials and 5 is never reached.
		Engine.Register("Materiali/Auto/Carrozzeria 5", new Material("Carrozzeria 5"));
		Material[] m = funzioni.carica("Materiali/Auto/Carrozzeria ", false);
		Assert.Equal(new[] { "Carrozzeria 1", "Carrozzeria 2", "Carrozzeria 3" }, m.Select(x => x.name));
		// When nothing exists under the prefix, the result is a single null element, not an empty
		// array.
		m = funzioni.carica("Materiali/Nessuno/", false);
		Assert.Single(m);
		Assert.Null(m[0]);
	}

	[Fact]
	public void GeneraTraffico_RigheDalBassoEDistanzaDelleRigheVuote()
	{
		Ospite o = Aiuto.Citta();
		// Rows from the farthest (index 0) to the first met: a truck in lane 2, two empty rows, a truck in lane 1.
		salva_valori s = new GameObject().AddComponent<salva_valori>();
		s.text_dist = "30";
		s.valori1 = new[] { 0, 0, 0, 0 };
		s.valori2 = new[] { 0, 0, 0, 2 };
		s.valori3 = new[] { 2, 0, 0, 0 };
		s.valori4 = new[] { 0, 0, 0, 0 };
		// Both medium entries are the same pattern, so whichever one the generator picks is this
		// one.
		Genera_traffico.pattern_medi = new[] { s, s };
		Genera_traffico g = Engine.Objects.Select(x => x.GetComponent<Genera_traffico>()).First(x => x != null);
		g.forza = true;
		g.difficolta = 1;
		g.forza_pattern = 1;
		o.Tap(360, 700);
		GameObject[] camion = new GameObject[0];
		// At most 600 frames are run, stopping as soon as two trucks exist. They are sorted by z,
		// so camion[0] is the nearer one.
		for(int i = 0; i != 600 && camion.Length < 2; i++)
		{
			o.Frames(1);
			camion = Urti("camion").OrderBy(c => c.transform.position.z).ToArray();
		}
		Assert.Equal(2, camion.Length);
		Assert.Equal(corsie[1], camion[0].transform.position.x, 2);
		Assert.Equal(corsie[2], camion[1].transform.position.x, 2);
		// With text_dist 30, the two trucks are expected to be 90 apart in z.
		Assert.Equal(90, camion[1].transform.position.z - camion[0].transform.position.z, 2);
	}

	[Fact]
	public void Urti_SchivatoAnnullatoDaIncidenteEntro015()
	{
		Ospite o = Libera(60);
		o.Escape();
		float punti = auto.punti;
		GameObject b = Metti("Berlina 1", 1);
		// After 4 frames the near-miss reward is not yet given (the test above needed 15 frames).
		// The crash that follows must cancel it, leaving money and points unchanged.
		o.Frames(4);
		b.transform.position = Aiuto.Auto().transform.position - new Vector3(0, 0, 1);
		o.Frames(20);
		Assert.True(auto.stop);
		Assert.Equal(0, vari.soldi);
		Assert.Equal(punti, auto.punti);
		Assert.DoesNotContain("Near Miss!", o.Schermo());
	}

	[Fact]
	public void Vari_ImpostaSchermoDiRiservaESoldi()
	{
		new Ospite("en", null, 1);
		// A zero-sized screen makes imposta fall back to a 480×800 display. With no stored value,
		// the money is reset to 0.
		Screen.width = 0;
		Screen.height = 0;
		vari.soldi = 5;
		try
		{
			vari.imposta();
			Assert.Equal(new Vector2(480, 800), vari.display);
			Assert.Equal(15, vari.spazio);
			Assert.Equal(13, vari.spaziox);
			Assert.Equal(0, vari.soldi);
			PlayerPrefs.SetString("soldi", "123");
			vari.imposta();
			Assert.Equal(123, vari.soldi);
		}
		finally
		{
			// The normal size is restored even if an assertion fails, because the next test runs
			// in the same engine.
			Screen.width = 480;
			Screen.height = 800;
		}
	}
}
