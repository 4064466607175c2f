// The start: does Unity's part (assets, levels, frames, input) and lists the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// One launch of the game on a 480x800 phone: starts at level "splash" and runs frames of 1/60 s
/// on command. Coordinates are screen pixels from the top-left, as the listing prints them.
/// </summary>
public class Ospite
{
	public const float Passo = 1 / 60f;

	private int letti;

	/// <param name="lingua">it, en, fi or fr: the phone's language.</param>
	/// <param name="prefs">File the PlayerPrefs are kept in; null keeps them in memory only.</param>
	public Ospite(string lingua = "en", string prefs = null, int seed = 0)
	{
		NuovoProcesso();
		Engine.Reset();
		PlayerPrefs.File = prefs;
		Application.systemLanguage = lingua == "it" ? SystemLanguage.Italian : lingua == "fi" ? SystemLanguage.Finnish
			: lingua == "fr" ? SystemLanguage.French : SystemLanguage.English;
		UnityEngine.Random.InitState(seed);
		Scena.Prepara();
		Engine.Load("splash");
	}

	public bool Finito { get { return Engine.Quit; } }

	public void Frames(int n)
	{
		for(int i = 0; i != n; i++)
			Engine.Frame(Passo);
	}

	/// <summary>A touch for one frame, then a frame with none.</summary>
	public void Tap(float x, float y)
	{
		Hold(x, y, 1);
	}

	/// <summary>A touch held n frames, then a frame with none.</summary>
	public void Hold(float x, float y, int n)
	{
		Engine.SetTouches(new Vector2(x, Screen.height - y));
		Frames(n);
		Engine.SetTouches();
		Frames(1);
	}

	public void Escape()
	{
		Engine.KeyUp(KeyCode.Escape);
		Frames(1);
	}

	/// <summary>Types into the phone's keyboard, then runs a frame.</summary>
	public void Type(string testo)
	{
		Engine.Type(testo);
		Frames(1);
	}

	public void Enter()
	{
		Type("\n");
	}

	/// <summary>Reads commands one a line and writes the screen after each, until quit or Application.Quit.</summary>
	public void Run(TextReader input, TextWriter output)
	{
		output.Write(Schermo());
		string riga;
		while(!Finito && (riga = input.ReadLine()) != null)
		{
			string[] p = riga.Trim().Split(' ', 2);
			string[] n = p.Length > 1 ? p[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
			try
			{
				switch(p[0])
				{
					case "": continue;
					case "quit": return;
					case "frames": Frames(int.Parse(n[0])); break;
					case "tap": Tap(Num(n[0]), Num(n[1])); break;
					case "hold": Hold(Num(n[0]), Num(n[1]), int.Parse(n[2])); break;
					case "key": if(n[0] != "escape") throw new FormatException(); Escape(); break;
					case "type": Type(p.Length > 1 ? p[1] : ""); break;
					case "enter": Enter(); break;
					default: throw new FormatException();
				}
			}
			catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException)
			{
				output.WriteLine("? commands: frames N | tap X Y | hold X Y N | key escape | type TEXT | enter | quit");
				continue;
			}
			output.Write(Schermo());
		}
	}

	private static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// The screen as text: the level; each drawn element (text or sprite name, rectangle x,y wxh in
	/// pixels from the top-left, alpha when below 1, colour when not white; "button" when it takes
	/// touches); the 3D boxes that take touches; in citta the car and what is ahead of it; the GUI
	/// labels and buttons; the lines logged since the last listing.
	/// </summary>
	public string Schermo()
	{
		StringBuilder s = new StringBuilder();
		s.Append("== ").Append(Engine.LevelName).Append('\n');
		Camera cam = Camera.main;
		if(cam != null)
		{
			foreach(draw d in cam.gameObject.GetComponents<draw>())
			{
				GameObject[] oggetti = campoOggetti.GetValue(d) as GameObject[];
				if(d.inizializzato && oggetti != null)
					s.Append(Elemento(cam, oggetti));
			}
			foreach(GameObject g in Engine.Objects)
			{
				BoxCollider b = g.GetComponent<BoxCollider>();
				if(b != null && b.enabled && g.activeInHierarchy && !Sotto(g.transform, cam.transform))
					s.Append("  box ").Append(g.name).Append(' ').Append(Rettangolo(Scatola(cam, g.transform, b).ToList()))
						.Append(Cartelli(g.transform)).Append('\n');
			}
		}
		s.Append(Strada());
		foreach(GUIItem g in Engine.Gui)
			s.Append("  gui ").Append(g.kind).Append(" \"").Append(g.text).Append("\" ")
				.Append(Rettangolo(new[] { new Vector2(g.rect.x, g.rect.y), new Vector2(g.rect.x + g.rect.width, g.rect.y + g.rect.height) })).Append('\n');
		if(letti > Engine.Log.Count)
			letti = 0;
		for(; letti < Engine.Log.Count; letti++)
			s.Append("  log ").Append(Engine.Log[letti]).Append('\n');
		return s.ToString();
	}

	private static readonly FieldInfo campoOggetti = typeof(draw).GetField("oggetti", BindingFlags.Instance | BindingFlags.NonPublic);

	private static string Elemento(Camera cam, GameObject[] oggetti)
	{
		List<Vector2> punti = new List<Vector2>();
		StringBuilder testo = new StringBuilder();
		bool scritta = true;
		string nome = "";
		SpriteRenderer primo = null;
		foreach(GameObject o in oggetti)
		{
			SpriteRenderer r = o.GetComponent<SpriteRenderer>();
			if(r == null || r.sprite == null)
				continue;
			primo = primo ?? r;
			nome = r.sprite.name;
			int c;
			if(draw.lettere != null && Array.IndexOf(draw.lettere, r.sprite) >= 0 && int.TryParse(nome, out c))
				testo.Append((char)c);
			else
				scritta = false;
			float w = r.sprite.rect.width / 200f, h = r.sprite.rect.height / 200f;
			foreach(Vector3 angolo in new[] { new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(-w, h, 0), new Vector3(w, h, 0) })
				punti.Add(Schermata(cam, o.transform.TransformPoint(angolo)));
		}
		StringBuilder s = new StringBuilder("  ");
		BoxCollider b = oggetti.Length > 0 ? oggetti[0].GetComponent<BoxCollider>() : null;
		if(scritta)
			s.Append('"').Append(testo).Append('"');
		else
			s.Append(b != null && b.enabled ? "button " : "sprite ").Append(nome);
		s.Append(' ').Append(Rettangolo(punti));
		if(primo != null)
		{
			Color c = primo.color;
			if(c.a < 0.995f)
				s.Append(" a=").Append(c.a.ToString("0.00", CultureInfo.InvariantCulture));
			if(c.r < 0.995f || c.g < 0.995f || c.b < 0.995f)
				s.Append(" #").Append(Hex(c.r)).Append(Hex(c.g)).Append(Hex(c.b));
		}
		return s.Append('\n').ToString();
	}

	private static string Hex(float v) { return Mathf.RoundToInt(Mathf.Clamp01(v) * 255).ToString("X2"); }

	// A world point in screen pixels, y down.
	private static Vector2 Schermata(Camera cam, Vector3 p)
	{
		Vector3 q = cam.WorldToScreenPoint(p);
		return new Vector2(q.x, Screen.height - q.y);
	}

	// The corners of a box collider on screen.
	private static IEnumerable<Vector2> Scatola(Camera cam, Transform t, BoxCollider b)
	{
		for(int i = 0; i != 8; i++)
		{
			Vector3 l = b.center + Vector3.Scale(b.size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
			yield return Schermata(cam, t.TransformPoint(l));
		}
	}

	private static string Rettangolo(ICollection<Vector2> punti)
	{
		if(punti.Count == 0)
			return "[]";
		float x0 = punti.Min(p => p.x), y0 = punti.Min(p => p.y), x1 = punti.Max(p => p.x), y1 = punti.Max(p => p.y);
		return "[" + Mathf.RoundToInt(x0) + "," + Mathf.RoundToInt(y0) + " " + Mathf.RoundToInt(x1 - x0) + "x" + Mathf.RoundToInt(y1 - y0) + "]";
	}

	private static bool Sotto(Transform t, Transform padre)
	{
		for(; t != null; t = t.parent)
			if(t == padre)
				return true;
		return false;
	}

	// The shop car's signs that are showing (Prezzo, Prezzo1, Sold).
	private static string Cartelli(Transform t)
	{
		Transform c = t.Find("GameObject");
		if(c == null)
			return "";
		string s = "";
		foreach(Transform f in c)
			if(f.gameObject.activeSelf)
				s += " " + f.name;
		return s;
	}

	// In citta: the player's car, and the nearest things ahead of it in each lane (z ahead of its front).
	private static string Strada()
	{
		auto a = Engine.Objects.Select(g => g.GetComponent<auto>()).FirstOrDefault(x => x != null);
		if(a == null)
			return "";
		Vector3 p = a.transform.position;
		StringBuilder s = new StringBuilder();
		s.Append(string.Format(CultureInfo.InvariantCulture, "  car lane {0} x={1:0.0} z={2:0.0} speed {3:0} points {4:0}{5}{6}{7}\n",
			auto.corsia, p.x, p.z, auto.velocita, auto.punti, auto.pausa ? " paused" : "", auto.stop ? " crashed" : "", auto.invisibile ? " invisible" : ""));
		var avanti = Engine.Objects.Select(g => g.GetComponent<urti>()).Where(u => u != null && u.gameObject.activeInHierarchy)
			.Select(u => new { u, dz = u.transform.position.z - p.z })
			.Where(v => v.dz > -5 && v.dz < 200).OrderBy(v => v.dz).Take(8)
			.Select(v => string.Format(CultureInfo.InvariantCulture, "{0} L{1} {2:+0;-0}", v.u.moneta ? "coin" : v.u.gameObject.name.ToLowerInvariant(), Corsia(v.u.transform.position.x), v.dz));
		string elenco = string.Join(", ", avanti);
		if(elenco != "")
			s.Append("  ahead: ").Append(elenco).Append('\n');
		return s.ToString();
	}

	private static int Corsia(float x)
	{
		int migliore = 0;
		for(int i = 1; i != 4; i++)
			if(Mathf.Abs(Scena.Corsie[i] - x) < Mathf.Abs(Scena.Corsie[migliore] - x))
				migliore = i;
		return migliore;
	}

	// The game's static fields as a new process has them, read before any launch changed them
	// (the scripts only start them at constants, null or false).
	private static readonly List<KeyValuePair<FieldInfo, object>> iniziali = typeof(auto).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	// As a new process: the game's static fields start over.
	private static void NuovoProcesso()
	{
		foreach(var kv in iniziali)
			kv.Key.SetValue(null, kv.Value);
	}
}
