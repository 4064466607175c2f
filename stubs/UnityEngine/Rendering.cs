// Stand-in for the Unity engine: camera, renderers, assets, colliders, raycasts, audio and IMGUI.
// Nothing is drawn; positions, sizes and hits are worked out as Unity documents them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach(Camera c in Engine.telecamere)
					if(c.enabled && c.go.tag == "MainCamera" && c.go.activeInHierarchy) return c;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		private float tangente { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Screen points are pixels, y up from the bottom; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float sx = l.x / (l.z * tangente * aspect), sy = l.y / (l.z * tangente);
			return new Vector3((sx + 1) * 0.5f * Screen.width, (sy + 1) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			Vector3 l = new Vector3(nx * tangente * aspect * s.z, ny * tangente * s.z, s.z);
			return transform.position + transform.rotation * l;
		}

		// The ray starts on the near plane.
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 vicino = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(vicino, ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1)) - vicino);
		}
	}

	public class Sprite : Object
	{
		private float larghezza, altezza;
		public Sprite(string name, float widthPixels, float heightPixels)
		{
			this.name = name;
			larghezza = widthPixels;
			altezza = heightPixels;
		}

		public Rect rect { get { return new Rect(0, 0, larghezza, altezza); } }
		/// <summary>
		/// Pixels per unit are fixed at 100 here. Unity takes them from each sprite's import
		/// settings, where 100 is only the default.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(larghezza / 100, altezza / 100, 0.2f)); } }
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Component
	{
		private Material[] mats = new Material[0];

		/// <summary>
		/// This returns the shared instance. Unity's renderer.material makes a copy for this
		/// renderer on first read, whereas here edits reach every user of the material.
		/// </summary>
		public Material material
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set
			{
				if(mats.Length == 0) mats = new Material[1];
				mats[0] = value;
			}
		}
		public Material[] materials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}

		// A box at the object's position, sized by its lossy scale.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Assoluto(transform.lossyScale)); } }

		internal static Vector3 Assoluto(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				Vector3 d = sprite != null ? sprite.bounds.size : Vector3.zero;
				return new Bounds(transform.position, Assoluto(Vector3.Scale(new Vector3(d.x, d.y, 0), transform.lossyScale)));
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public float time;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled box of an active object, oriented and scaled by its transform.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float migliore = maxDistance;
			foreach(BoxCollider b in Engine.collider)
			{
				if(!b.enabled || !b.gameObject.activeInHierarchy) continue;
				Vector3 o = b.transform.InverseTransformPoint(ray.origin);
				Vector3 d = b.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
				Vector3 min = b.center - b.size * 0.5f, max = b.center + b.size * 0.5f;
				float entra = 0, esce = float.MaxValue;
				for(int i = 0; i != 3; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
					float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float mi = i == 0 ? min.x : i == 1 ? min.y : min.z;
					float ma = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if(Mathf.Abs(di) < 1e-9f)
					{
						if(oi < mi || oi > ma) { esce = -1; break; }
						continue;
					}
					float t1 = (mi - oi) / di, t2 = (ma - oi) / di;
					entra = Mathf.Max(entra, Mathf.Min(t1, t2));
					esce = Mathf.Min(esce, Mathf.Max(t1, t2));
				}
				if(esce >= entra && entra <= migliore && !(entra == 0 && esce >= 0 && Dentro(o, min, max)))
				{
					migliore = entra;
					hitInfo = new RaycastHit { collider = b };
				}
			}
			return hitInfo.collider != null;
		}

		// Unity's raycast misses a box the ray starts inside.
		private static bool Dentro(Vector3 p, Vector3 min, Vector3 max)
		{
			return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
		}
	}

	/// <summary>A GUI label, button or window recorded for the host's screen listing (y down).</summary>
	public class GUIItem
	{
		public string kind;
		public string text;
		public Rect rect;
	}

	public class GUIContent
	{
		public string text = "";
	}

	public class GUIStyle
	{
		public int fontSize = 12;
		public TextAnchor alignment;
		/// <summary>
		/// The width argument is ignored, so no word wrapping is counted.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return content.text.Split('\n').Length * fontSize; }
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), window = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		private static Vector2 origine;

		private static Rect Sposta(Rect r) { return new Rect(r.x + origine.x, r.y + origine.y, r.width, r.height); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Engine.Gui.Add(new GUIItem { kind = "window", text = text, rect = Sposta(clientRect) });
			Vector2 prima = origine;
			origine += new Vector2(clientRect.x, clientRect.y);
			try { func(id); }
			finally { origine = prima; }
			return clientRect;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Gui.Add(new GUIItem { kind = "label", text = text, rect = Sposta(position) });
		}

		// True in the frame a touch begins inside it.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Sposta(position);
			Engine.Gui.Add(new GUIItem { kind = "button", text = text, rect = r });
			for(int i = 0; i != Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if(t.phase == TouchPhase.Began && r.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			}
			return false;
		}
	}
}
