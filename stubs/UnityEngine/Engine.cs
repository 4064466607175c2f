// Stand-in for the Unity engine: the scene, the frame loop, levels and the asset registry that the
// host drives, with Time, Application, Screen, Resources, PlayerPrefs, Input and the keyboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host does in Unity's place: assets, levels, frames, input.</summary>
	public static class Engine
	{
		public static Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static string LevelName;
		public static List<string> Log = new List<string>();
		public static bool Quit;
		public static List<GUIItem> Gui = new List<GUIItem>();

		internal static List<GameObject> scena = new List<GameObject>();
		internal static List<MonoBehaviour> script = new List<MonoBehaviour>();
		internal static List<Camera> telecamere = new List<Camera>();
		internal static List<BoxCollider> collider = new List<BoxCollider>();
		internal static List<Coroutine> coroutine = new List<Coroutine>();
		internal static List<Object> daDistruggere = new List<Object>();
		internal static List<KeyValuePair<string, Object>> risorse = new List<KeyValuePair<string, Object>>();
		internal static string livelloRichiesto;
		internal static int frame;
		private static int costruendo;
		private static List<Component> inAttesa = new List<Component>();
		private static HashSet<string> eccezioni = new HashSet<string>();

		public static IEnumerable<GameObject> Objects { get { return scena.ToArray(); } }

		public static void Write(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Runs build with Awake/OnEnable deferred, then runs them in creation order.</summary>
		public static void Build(Action build)
		{
			costruendo++;
			try { build(); }
			finally { costruendo--; }
			if(costruendo != 0) return;
			List<Component> lista = inAttesa;
			inAttesa = new List<Component>();
			foreach(Component c in lista)
				if(!c.go.asset && !c.distrutto) Sveglia(c);
		}

		public static void Register(string path, Object asset)
		{
			if(asset is GameObject go) Asset(go);
			risorse.Add(new KeyValuePair<string, Object>(path, asset));
		}

		private static void Asset(GameObject go)
		{
			go.asset = true;
			scena.Remove(go);
			foreach(Component c in go.componenti) Esce(c);
			foreach(Transform f in go.transform.figli) Asset(f.gameObject);
		}

		public static void Load(string level)
		{
			foreach(GameObject g in scena.ToArray()) Elimina(g);
			coroutine.Clear();
			daDistruggere.Clear();
			livelloRichiesto = null;
			LevelName = level;
			Build(Levels[level]);
		}

		public static void SetTouches(params Vector2[] screenPixelsYUp) { Input.prossimi = screenPixelsYUp; }
		public static void KeyUp(KeyCode key) { Input.prossimiTasti.Add(key); }
		public static void Type(string text) { TouchScreenKeyboard.Scrivi(text); }

		public static void Reset()
		{
			foreach(GameObject g in scena.ToArray()) Elimina(g);
			coroutine.Clear();
			daDistruggere.Clear();
			risorse.Clear();
			Levels.Clear();
			Log.Clear();
			Gui.Clear();
			LevelName = livelloRichiesto = null;
			Quit = false;
			Input.prossimi = Input.tocchi = new Vector2[0];
			Input.prossimiTasti.Clear();
			Input.tasti.Clear();
			TouchScreenKeyboard.Scrivi(null);
			PlayerPrefs.Svuota();
			Time.timeScale = 1;
		}

		public static void Frame(float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Input.Avanza();

			List<MonoBehaviour> nuovi;
			while((nuovi = script.Where(s => !s.avviato && Attivo(s)).ToList()).Count > 0)
				foreach(MonoBehaviour s in nuovi)
				{
					s.avviato = true;
					Chiama(s, "Start");
				}
			Fase("Update");
			// Called once a frame, right after Update and with the same Time.deltaTime; Unity runs
			// FixedUpdate on a fixed timestep, zero or more times a frame, before Update.
			Fase("FixedUpdate");
			foreach(Coroutine co in coroutine.ToArray())
			{
				if(co.frame == frame) continue;
				if(!co.proprietario || !co.proprietario.go.activeInHierarchy || !Passo(co))
					coroutine.Remove(co);
			}
			Fase("LateUpdate");
			Gui.Clear();
			// Called once a frame here; Unity may call OnGUI several times a frame, once for each
			// GUI event.
			Fase("OnGUI");

			List<Object> lista = daDistruggere;
			daDistruggere = new List<Object>();
			foreach(Object o in lista)
			{
				if(o is GameObject g) Elimina(g);
				else if(o is Component c && !(c is Transform))
				{
					c.go.componenti.Remove(c);
					c.distrutto = true;
					Esce(c);
				}
				else o.distrutto = true;
			}
			if(livelloRichiesto != null) Load(livelloRichiesto);
		}

		private static void Fase(string metodo)
		{
			foreach(MonoBehaviour s in script.ToArray())
				if(s.avviato && Attivo(s)) Chiama(s, metodo);
		}

		private static bool Attivo(MonoBehaviour s) { return !s.distrutto && s.enabled && s.go.activeInHierarchy; }

		internal static bool Passo(Coroutine co)
		{
			try { return co.routine.MoveNext(); }
			catch(Exception e) { Eccezione(e); return false; }
		}

		// A new scene object: its components wake now, or at the end of the Build running.
		internal static void Entra(GameObject go)
		{
			scena.Add(go);
			foreach(Component c in go.componenti)
				if(!(c is Transform)) Nuovo(c);
			foreach(Transform f in go.transform.figli) Entra(f.gameObject);
		}

		internal static void Nuovo(Component c)
		{
			if(c is MonoBehaviour s) script.Add(s);
			if(c is Camera cam) telecamere.Add(cam);
			if(c is BoxCollider b) collider.Add(b);
			if(costruendo > 0) inAttesa.Add(c);
			else Sveglia(c);
		}

		private static void Sveglia(Component c)
		{
			if(!(c is MonoBehaviour s) || !s.go.activeInHierarchy) return;
			Chiama(s, "Awake");
			if(s.enabled) Chiama(s, "OnEnable");
		}

		// Out of the engine's lists; an asset's components leave them too, without being destroyed.
		private static void Esce(Component c)
		{
			if(c is MonoBehaviour s) script.Remove(s);
			if(c is Camera cam) telecamere.Remove(cam);
			if(c is BoxCollider b) collider.Remove(b);
		}

		private static void Elimina(GameObject g)
		{
			if(g.distrutto) return;
			g.distrutto = true;
			scena.Remove(g);
			if(g.transform.padre != null) g.transform.padre.figli.Remove(g.transform);
			foreach(Component c in g.componenti)
			{
				c.distrutto = true;
				Esce(c);
			}
			foreach(Transform f in g.transform.figli.ToArray()) Elimina(f.gameObject);
		}

		private static Dictionary<string, MethodInfo> metodi = new Dictionary<string, MethodInfo>();

		// Unity calls its messages by name, private ones too.
		private static void Chiama(MonoBehaviour s, string nome)
		{
			string chiave = s.GetType().FullName + "." + nome;
			if(!metodi.TryGetValue(chiave, out MethodInfo m))
			{
				for(System.Type t = s.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(nome, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				metodi[chiave] = m;
			}
			if(m == null) return;
			try
			{
				object r = m.Invoke(s, null);
				if(r is IEnumerator e) s.StartCoroutine(e);
			}
			catch(TargetInvocationException e) { Eccezione(e.InnerException); }
		}

		// As Unity's console: the exception is logged and the frame goes on.
		private static void Eccezione(Exception e)
		{
			string riga = "Exception " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim();
			// Each distinct line is written once for the whole run, while Unity's console logs
			// every occurrence.
			if(eccezioni.Add(riga))
			{
				Write(riga);
				Console.Error.WriteLine(e);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum SystemLanguage { English, Italian, Finnish, French }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Stationary }
	public enum TextAnchor { UpperLeft, UpperCenter }
	public enum TouchScreenKeyboardType { Default, EmailAddress }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application
	{
		/// <summary>
		/// English unless the host sets it; Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(string name) { Engine.livelloRichiesto = name; }
		public static void Quit()
		{
			// Only raises Engine.Quit and logs, while in a built player Unity closes the
			// application.
			Engine.Quit = true;
			Engine.Write("Application.Quit");
		}
		public static void OpenURL(string url) { Engine.Write("Application.OpenURL " + url); }
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		/// <summary>
		/// Settable fields starting at 480 by 800; Unity's are read-only and come from the device.
		/// </summary>
		public static int width = 480, height = 800;
		public static int sleepTimeout;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach(var kv in Engine.risorse)
				if(kv.Key == path && systemTypeInstance.IsInstanceOfType(kv.Value)) return kv.Value;
			return null;
		}
		// Directly in the folder, ordered by path as an asset database lists them.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Engine.risorse.Where(kv => kv.Value is T && kv.Key.StartsWith(path + "/") && kv.Key.IndexOf('/', path.Length + 1) < 0)
				.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => (T)kv.Value).ToArray();
		}
	}

	/// <summary>Kept in memory, and in File (one key a line) when the host names one.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> valori = new Dictionary<string, string>();
		private static string file;

		public static string File
		{
			get { return file; }
			set
			{
				file = value;
				valori.Clear();
				if(file != null && System.IO.File.Exists(file))
					foreach(string riga in System.IO.File.ReadAllLines(file))
					{
						int i = riga.IndexOf('=');
						if(i > 0) valori[riga.Substring(0, i)] = riga.Substring(i + 1);
					}
			}
		}

		internal static void Svuota()
		{
			file = null;
			valori.Clear();
		}

		public static int GetInt(string key)
		{
			int v;
			// Every value is kept as text, so one saved with SetString that reads as a number
			// comes back as an int; Unity keeps the types apart and gives the default 0 then.
			return valori.TryGetValue(key, out string s) && int.TryParse(s, out v) ? v : 0;
		}
		public static string GetString(string key) { return valori.TryGetValue(key, out string s) ? s : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			valori[key] = value;
			// Rewritten on every set, where Unity writes preferences to disk on quit or on
			// PlayerPrefs.Save.
			if(file != null) System.IO.File.WriteAllLines(file, valori.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector2[] prossimi = new Vector2[0], tocchi = new Vector2[0];
		internal static int precedenti;
		internal static List<KeyCode> prossimiTasti = new List<KeyCode>(), tasti = new List<KeyCode>();

		internal static void Avanza()
		{
			precedenti = tocchi.Length;
			tocchi = prossimi;
			tasti = prossimiTasti;
			prossimiTasti = new List<KeyCode>();
		}

		public static int touchCount { get { return tocchi.Length; } }
		public static Touch GetTouch(int index)
		{
			// Only Began and Stationary occur, and a touch counts as new just by its index being
			// past last frame's count; Unity follows each finger and also reports Moved and Ended.
			return new Touch { position = tocchi[index], phase = index >= precedenti ? TouchPhase.Began : TouchPhase.Stationary };
		}
		public static bool GetKeyUp(KeyCode key) { return tasti.Contains(key); }
	}

	/// <summary>One system keyboard, shared by every instance.</summary>
	public class TouchScreenKeyboard
	{
		private static string testo = "";
		private static bool aperta;

		public string text { get { return testo; } set { testo = value ?? ""; } }
		public bool active { get { return aperta; } set { aperta = value; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			testo = text ?? "";
			aperta = true;
			return new TouchScreenKeyboard();
		}

		// What is typed reaches the keyboard only while it is open; null closes and empties it.
		internal static void Scrivi(string t)
		{
			if(t == null) { testo = ""; aperta = false; }
			else if(aperta) testo += t;
		}
	}
}
