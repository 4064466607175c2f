// Stand-in for the Unity engine: objects, components, the transform tree, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool distrutto;
		private string nome = "";

		public virtual string name { get { return nome; } set { nome = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.distrutto; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// A Sprite or Material copy is a new object with the same data.
		internal virtual Object Copia() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Unity's one-argument Instantiate keeps the original's world position and rotation. This
		/// stub passes local ones instead, and these match only for an original without a parent.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if(original is GameObject go)
				return Instantiate(go, go.transform.localPosition, go.transform.localRotation);
			Object c = original.Copia();
			c.name = original.name + "(Clone)";
			return c;
		}

		/// <summary>
		/// Unity also accepts a component here: it clones the component's whole object and returns
		/// the copy of that component. This stub casts to GameObject, so any other Object throws
		/// InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = (GameObject)original;
			var mappa = new Dictionary<Object, Object>();
			GameObject copia = CopiaGerarchia(go, mappa);
			foreach(var kv in mappa)
				if(kv.Key is Component c && !(c is Transform))
					CopiaCampi(c, (Component)kv.Value, mappa);
			copia.name = go.name + "(Clone)";
			copia.transform.localPosition = position;
			copia.transform.localRotation = rotation;
			Engine.Entra(copia);
			return copia;
		}

		private static GameObject CopiaGerarchia(GameObject go, Dictionary<Object, Object> mappa)
		{
			var copia = new GameObject(go.name, false);
			copia.layer = go.layer;
			copia.tag = go.tag;
			copia.attivo = go.attivo;
			mappa[go] = copia;
			mappa[go.transform] = copia.transform;
			copia.transform.localScale = go.transform.localScale;
			foreach(Component c in go.componenti)
			{
				if(c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.go = copia;
				copia.componenti.Add(n);
				mappa[c] = n;
			}
			foreach(Transform f in go.transform.figli)
			{
				GameObject fc = CopiaGerarchia(f.gameObject, mappa);
				fc.transform.padre = copia.transform;
				copia.transform.figli.Add(fc.transform);
				fc.transform.localPosition = f.localPosition;
				fc.transform.localRotation = f.localRotation;
			}
			return copia;
		}

		// Unity copies the serialized fields: every public field of a script, every field of an
		// engine component; references into the copied hierarchy point into the copy.
		private static void CopiaCampi(Component da, Component a, Dictionary<Object, Object> mappa)
		{
			for(Type t = da.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool motore = t.Assembly == typeof(Object).Assembly;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsDefined(typeof(NonSerializedAttribute), false) || (!motore && !f.IsPublic)) continue;
					f.SetValue(a, Rimappa(f.GetValue(da), mappa));
				}
			}
		}

		private static object Rimappa(object v, Dictionary<Object, Object> mappa)
		{
			if(v is Object o)
				return mappa.TryGetValue(o, out Object m) ? m : o;
			if(v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for(int i = 0; i != a.Length; i++) n.SetValue(Rimappa(a.GetValue(i), mappa), i);
				return n;
			}
			return v;
		}

		public static void Destroy(Object obj)
		{
			if(obj) Engine.daDistruggere.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> componenti = new List<Component>();
		internal bool attivo = true;
		internal bool asset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScena)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			componenti.Add(transform);
			if(inScena) Engine.Entra(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeSelf { get { return attivo; } }
		public bool activeInHierarchy { get { return attivo && (transform.padre == null || transform.padre.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag. Unity's SetActive also calls OnEnable or OnDisable on the
		/// object's scripts, which this stub never does.
		/// </summary>
		public void SetActive(bool valore) { attivo = valore; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.go = this;
			componenti.Add(c);
			if(!asset) Engine.Nuovo(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in componenti)
				if(c is T t && !c.distrutto) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach(Component c in componenti)
				if(c is T t && !c.distrutto) l.Add(t);
			return l.ToArray();
		}

		/// <summary>
		/// The whole name is compared, so a path containing '/' matches nothing unless an object is
		/// literally named that way. Unity's GameObject.Find walks such a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach(GameObject g in Engine.scena)
				if(g.name == name && !g.distrutto && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour proprietario;
		internal IEnumerator routine;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool avviato;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { proprietario = this, routine = routine, frame = Engine.frame };
			if(Engine.Passo(co)) Engine.coroutine.Add(co);
			return co;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform padre;
		internal List<Transform> figli = new List<Transform>();
		private Vector3 lp;
		private Quaternion lr = Quaternion.identity;
		private Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Transform parent { get { return padre; } set { SetParent(value, true); } }

		// Keeps the world position, rotation and scale, as Unity does.
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scala = lossyScale;
			Quaternion rot = rotation;
			if(padre != null) padre.figli.Remove(this);
			padre = p;
			if(p != null) p.figli.Add(this);
			if(!worldPositionStays) return;
			position = pos;
			rotation = rot;
			if(p != null)
			{
				Vector3 ps = p.lossyScale;
				ls = new Vector3(scala.x / ps.x, scala.y / ps.y, scala.z / ps.z);
			}
			else ls = scala;
		}

		public Vector3 position
		{
			get { return padre != null ? padre.TransformPoint(lp) : lp; }
			set { lp = padre != null ? padre.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return padre != null ? padre.rotation * lr : lr; }
			set { lr = padre != null ? Quaternion.Inverse(padre.rotation) * value : value; }
		}
		public Vector3 lossyScale { get { return padre != null ? Vector3.Scale(padre.lossyScale, ls) : ls; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lr * Vector3.Scale(ls, p) + lp;
			return padre != null ? padre.TransformPoint(v) : v;
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = padre != null ? padre.InverseTransformPoint(p) : p;
			v = Quaternion.Inverse(lr) * (v - lp);
			return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
		}

		public void Rotate(float x, float y, float z) { lr = lr * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z); }
		public void LookAt(Transform t) { LookAt(t.position); }
		public void LookAt(Vector3 p)
		{
			Vector3 d = p - position;
			if(d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public Transform FindChild(string n) { return Find(n); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach(string parte in n.Split('/'))
			{
				t = t.figli.Find(f => f.name == parte && !f.distrutto);
				if(t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(figli).GetEnumerator(); }
	}
}
