// What Unity's editor and asset folders would hold: placeholder assets under the paths the scripts
// load, prefabs built in code with their inspector values, and the builders of the three levels.
using UnityEngine;

static class Scena
{
	// The lanes' x, as auto.corsie and Genera_traffico.corsia give them.
	public static readonly float[] Corsie = { -13.15556f, -4.493264f, 4.060074f, 12.97688f };

	static GameObject[] berline, negozio;
	static GameObject camion, camion1, moneta, edificio, strada;

	public static void Prepara()
	{
		Engine.Build(Risorse);
		Engine.Levels["splash"] = LivelloSplash;
		Engine.Levels["citta"] = LivelloCitta;
		Engine.Levels["negozio"] = LivelloNegozio;
	}

	static void Risorse()
	{
		// Blank sprites named like their files; buttons square, panels wide, covers small (drawn stretched).
		foreach(string n in new[] { "play", "trofeo", "dollaro", "pausa", "clessidra", "verde", "rosso", "invisibile", "info", "carrello", "indietro", "x" })
			Sprite(n, 128, 128);
		foreach(string n in new[] { "nero", "sfondo", "sfondo_credits", "bianco" })
			Sprite(n, 64, 64);
		Sprite("logo", 256, 256);
		Sprite("engine", 512, 128);
		Sprite("pallino", 32, 32);
		Sprite("rett", 256, 64);
		Sprite("finestra", 512, 256);
		Sprite("riprova", 256, 96);
		Sprite("registrati", 256, 96);
		// Letters: the one for character code i is named "i"; all 24x40 (a plain font's shape), so a text's width grows with its length.
		for(int i = 0; i != 256; i++)
			Engine.Register("Sprites/scrivere/" + i, new Sprite(i.ToString(), 24, 40));
		for(int i = 1; i <= 3; i++)
		{
			Engine.Register("Materiali/Auto/Carrozzeria " + i, new Material("Carrozzeria " + i));
			Engine.Register("Materiali/Edifici/" + i, new Material("Edificio " + i));
		}

		Engine.Register("Prefabs/Auto 0", Auto("Auto 0", 2));
		Engine.Register("Prefabs/Auto 1", Auto("Auto 1", 1));

		strada = new GameObject("strada");
		strada.AddComponent<Genera_strada>();
		// Scale z is the piece's length (Genera_strada.lunghezza); 32 wide covers the four lanes.
		Figlio(strada, "Asfalto", Vector3.zero, new Vector3(32, 0.1f, 200)).AddComponent<MeshRenderer>();
		Engine.Register("Prefabs/strada", strada);

		Engine.Register("Prefabs/Traffico/Patterns/1", Inizio());
		Engine.Register("Prefabs/Traffico/Patterns/Facile/patterns", Patterns("30",
			new[] { "0100", "0003", "1000", "0010" },
			new[] { "3000", "0010", "0100", "1000" },
			new[] { "0033", "1000", "0001", "0100" }));
		Engine.Register("Prefabs/Traffico/Patterns/Medio/patterns", Patterns("25",
			new[] { "1001", "0210", "3000", "0110" },
			new[] { "0110", "1003", "0020", "1100" },
			new[] { "2001", "0100", "1030", "0011" }));
		Engine.Register("Prefabs/Traffico/Patterns/Difficile/patterns", Patterns("20",
			new[] { "1101", "0210", "1011", "2100" },
			new[] { "0211", "1100", "0312", "1010" },
			new[] { "1120", "0101", "2011", "1300" }));

		// Scene prefabs (inspector references, not loaded by path).
		berline = new GameObject[5];
		for(int i = 0; i != 5; i++)
			berline[i] = Registra("Prefabs/Traffico/Berlina " + (i + 1), Veicolo("Berlina " + (i + 1), "berlina", 2, 4.5f));
		camion = Registra("Prefabs/Traffico/Camion", Veicolo("Camion", "camion", 2.5f, 10));
		camion1 = Registra("Prefabs/Traffico/Camion 1", Veicolo("Camion 1", "camion", 2.5f, 12));

		moneta = new GameObject("Moneta");
		moneta.transform.position = new Vector3(0, 1.5f, 0);
		moneta.AddComponent<MeshRenderer>();
		moneta.AddComponent<Moneta>();
		urti u = moneta.AddComponent<urti>();
		u.moneta = true;
		u.larghezza = 1.5f;
		u.lunghezza = 1;
		Registra("Prefabs/Traffico/Moneta", moneta);

		// Scale (20,10,10): the generators add to y and z; they read x from "start" (right) or their own numbers (left).
		edificio = new GameObject("Edificio");
		edificio.transform.localScale = new Vector3(20, 10, 10);
		edificio.AddComponent<MeshRenderer>().material = new Material("Edificio");
		Registra("Prefabs/Edificio", edificio);

		negozio = new[] { Registra("Prefabs/Negozio/0", Vetrina()), Registra("Prefabs/Negozio/1", Vetrina()) };
	}

	static void Sprite(string nome, float w, float h)
	{
		Engine.Register("Sprites/" + nome, new Sprite(nome, w, h));
	}

	static GameObject Registra(string path, GameObject go)
	{
		Engine.Register(path, go);
		return go;
	}

	static GameObject Figlio(GameObject padre, string nome, Vector3 pos, Vector3? scala = null)
	{
		GameObject g = new GameObject(nome);
		g.transform.parent = padre.transform;
		g.transform.localPosition = pos;
		g.transform.localScale = scala ?? Vector3.one;
		return g;
	}

	// The player's car: its front at the origin, the body behind it. slot is where the body
	// material sits in Plane's materials (auto swaps slot 2 for car 0, slot 1 for car 1).
	static GameObject Auto(string nome, int slot)
	{
		GameObject radice = new GameObject(nome);
		radice.AddComponent<AudioSource>();
		GameObject macchina = Figlio(radice, "Macchina", Vector3.zero);
		Figlio(macchina, "Ruota 1", new Vector3(0, 0.4f, -0.9f));
		Figlio(macchina, "Ruota 2", new Vector3(0, 0.4f, -3.6f));
		GameObject plane = Figlio(macchina, "Plane", new Vector3(0, 0.8f, -2.25f));
		Material[] mats = { new Material("Vetri"), new Material("Interni"), new Material("Interni") };
		mats[slot] = new Material("Carrozzeria");
		plane.AddComponent<MeshRenderer>().materials = mats;

		auto a = radice.AddComponent<auto>();
		// Plane's scale is 1, so the car is 4 wide (half-width 2) and 4.5 long.
		a.Larghezza = 4;
		a.Lunghezza = 4.5f;
		// What the camera looks at and follows: 8 ahead of the front.
		a.target = Figlio(radice, "Target", new Vector3(0, 0, 8));
		a.anteriore = Figlio(radice, "Anteriore", Vector3.zero).transform;
		a.mesh = macchina.transform;
		a.mat1 = mats[slot];
		a.mat2 = new Material("Trasparente");
		return radice;
	}

	// A traffic vehicle: a root that moves, and a body (at the root's origin, so urti measures from
	// it) that collides, gets a random paint and may be swapped.
	static GameObject Veicolo(string nome, string corpo, float mezza_larghezza, float lunghezza)
	{
		GameObject radice = new GameObject(nome);
		radice.AddComponent<muovi_berline>();
		GameObject c = Figlio(radice, corpo, Vector3.zero);
		c.AddComponent<MeshRenderer>().materials = new[] { new Material("Carrozzeria"), new Material("Vetri") };
		urti u = c.AddComponent<urti>();
		u.larghezza = mezza_larghezza;
		u.lunghezza = lunghezza;
		c.AddComponent<materiali>();
		// Only index 0 (keep this one): a swap would destroy the object Genera_traffico keeps as the
		// last one spawned, and no more rows would come.
		c.AddComponent<cambia_auto>().auto = new[] { radice };
		return radice;
	}

	// The piece before the race: a rolling barrel in the leftmost lane and, last, the mark that
	// Genera_traffico starts the first row after.
	static GameObject Inizio()
	{
		GameObject radice = new GameObject("1");
		radice.AddComponent<elimina_inizio>().lunghezza = 150;
		GameObject b = Figlio(radice, "Barile", new Vector3(Corsie[0], 3, 90));
		b.AddComponent<MeshRenderer>();
		b.AddComponent<barile>();
		urti u = b.AddComponent<urti>();
		u.barile = true;
		u.larghezza = 1.5f;
		u.lunghezza = 1.5f;
		Figlio(radice, "Fine", new Vector3(0, 0, 150));
		return radice;
	}

	// Each pattern: rows from the farthest to the first met, one char a lane (left to right).
	static GameObject Patterns(string distanza, params string[][] patterns)
	{
		GameObject g = new GameObject("patterns");
		foreach(string[] righe in patterns)
		{
			salva_valori s = g.AddComponent<salva_valori>();
			s.text_dist = distanza;
			s.valori1 = Corsia(righe, 0);
			s.valori2 = Corsia(righe, 1);
			s.valori3 = Corsia(righe, 2);
			s.valori4 = Corsia(righe, 3);
		}
		return g;
	}

	static int[] Corsia(string[] righe, int corsia)
	{
		int[] v = new int[righe.Length];
		for(int i = 0; i != righe.Length; i++)
			v[i] = righe[i][corsia] - '0';
		return v;
	}

	// A shop car, named "1" as the shop's raycast expects ("1(Clone)"), with its price and sold signs.
	static GameObject Vetrina()
	{
		GameObject radice = new GameObject("1");
		BoxCollider box = radice.AddComponent<BoxCollider>();
		box.size = new Vector3(4, 1.5f, 4.5f);
		box.center = new Vector3(0, 0.75f, 0);
		GameObject cartelli = Figlio(radice, "GameObject", new Vector3(0, 2.2f, 0));
		// As the shop leaves an owned car: sold shown, price hidden.
		Figlio(cartelli, "Prezzo", Vector3.zero).SetActive(false);
		Figlio(cartelli, "Prezzo1", Vector3.zero).SetActive(false);
		Figlio(cartelli, "Sold", Vector3.zero);
		return radice;
	}

	static GameObject Telecamera(Vector3 pos)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = pos;
		cam.AddComponent<Camera>();
		return cam;
	}

	static void LivelloSplash()
	{
		Telecamera(Vector3.zero).AddComponent<Splash>();
	}

	static void LivelloCitta()
	{
		// Behind and above the car's lane, where camer will follow it from (distance 12, height 6).
		GameObject cam = Telecamera(new Vector3(Corsie[3], 6, -12));
		cam.transform.LookAt(new Vector3(Corsie[3], 0, 8));
		camer c = cam.AddComponent<camer>();
		c.distance = 12;
		c.height = 6;
		cam.AddComponent<interfaccia>();

		GameObject mondo = new GameObject("Mondo");
		GameObject s = (GameObject)Object.Instantiate(strada, Vector3.zero, Quaternion.identity);
		s.name = "strada";
		s.transform.parent = mondo.transform;

		GameObject destra = Figlio(mondo, "Edifici destra", Vector3.zero);
		Figlio(destra, "start", new Vector3(33.6f, 0, -60));
		destra.AddComponent<Genera_edifici_destra>().edificio = edificio;
		GameObject sinistra = Figlio(mondo, "Edifici sinistra", Vector3.zero);
		Figlio(sinistra, "start", new Vector3(-33.6f, 0, -60));
		sinistra.AddComponent<Genera_edifici_sinistra>().edificio = edificio;

		Genera_traffico t = Figlio(mondo, "Traffico", Vector3.zero).AddComponent<Genera_traffico>();
		t.auto1 = berline;
		t.camion = camion;
		t.camion1 = camion1;
		t.moneta = moneta;
	}

	static void LivelloNegozio()
	{
		GameObject cam = Telecamera(new Vector3(0, 1.5f, -12));
		cam.AddComponent<AudioSource>();
		cam.AddComponent<interfaccia_negozio>().go = negozio;

		// The platform the car stands on, at the height the shop settles it to.
		GameObject coso = new GameObject("CosoPerLaMacchina");
		coso.transform.position = new Vector3(0, -0.4674594f, 0);
		coso.transform.localScale = new Vector3(8, 0.2f, 8);
		coso.AddComponent<MeshRenderer>();
		coso.AddComponent<gira>();

		// Arrows below the car, nearer the camera than it; well within the shop's 20-unit raycast.
		Freccia("Next", 1.3f);
		Freccia("Prev", -1.3f);
	}

	static void Freccia(string nome, float x)
	{
		GameObject g = new GameObject(nome);
		g.transform.position = new Vector3(x, -0.6f, -6);
		g.transform.localScale = new Vector3(0.8f, 0.8f, 0.1f);
		g.AddComponent<MeshRenderer>();
		g.AddComponent<BoxCollider>();
	}
}
