/*
 * Static helpers that load numbered assets from Resources, grow or shrink arrays of scene objects,
 * and measure objects in screen pixels through Camera.main. The loaders build each asset name by
 * appending a counter to a path prefix. The resize helpers return a new array and create or
 * destroy the scene objects in the added or dropped tail, so callers must keep the returned array.
 * The measuring helpers need a BoxCollider and a renderer on each object, and they scale the
 * collider size by the local scale.
 */
using UnityEngine;

public class funzioni : MonoBehaviour {

    /// <summary>
    /// Loads prefix+1, prefix+2 and so on, growing the array by one for each hit. It stops at the
    /// first missing asset or after index 99. With assets at 1..3 the array goes [m1], [m1,m2],
    /// [m1,m2,m3], and the failed load at 4 restores the three-entry array. When nothing exists at
    /// 1, the result is a one-entry array holding null, not an empty one.
    /// </summary>
    public static Material[] carica(string percorso, bool materiale) {
        Material[] dati = new Material[1];
        bool esci = false;
        int i = 1;
        do {
            Material[] vecchio = dati;
            dati = new Material[i];
            for (int x = 0; x != vecchio.Length; x++) {
                dati[x] = vecchio[x];
            }
            dati[i - 1] = Resources.Load(percorso + i.ToString(), typeof(Material)) as Material;
            if (dati[i - 1] == null) {
                esci = true;
                dati = vecchio;
            }
            i++;
        } while (!esci && i != 100);
        return dati;
    }

    /// <summary>
    /// Same numbered search as the Material overload, but for GameObject prefabs.
    /// </summary>
    public static GameObject[] carica(string percorso, bool materiale, bool gameobject) {
        GameObject[] dati = new GameObject[1];
        bool esci = false;
        int i = 1;
        do {
            GameObject[] vecchio = dati;
            dati = new GameObject[i];
            for (int x = 0; x != vecchio.Length; x++) {
                dati[x] = vecchio[x];
            }
            dati[i - 1] = Resources.Load(percorso + i.ToString(), typeof(GameObject)) as GameObject;
            if (dati[i - 1] == null) {
                esci = true;
                dati = vecchio;
            }
            i++;
        } while (!esci && i != 100);
        return dati;
    }

    /// <summary>
    /// Unlike the counting loaders, this starts at prefix+0 and loads exactly numero entries; a
    /// missing sprite leaves null in its slot.
    /// </summary>
    public static Sprite[] carica_sprite(string percorso, int numero) {
        Sprite[] dati = new Sprite[numero];
        for (int x = 0; x != numero; x++) {
            dati[x] = Resources.Load(percorso + x.ToString(), typeof(Sprite)) as Sprite;
        }
        return dati;
    }

    public static Sprite carica_sprite(string percorso) {
        return Resources.Load(percorso, typeof(Sprite)) as Sprite;
    }


    public static GameObject carica_GameObject(string percorso) {
        return Resources.Load(percorso, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// Copies the existing entries and fills the n new slots with fresh empty GameObjects created
    /// in the scene.
    /// </summary>
    public static GameObject[] aggiungi(GameObject[] go, int n) {
        GameObject[] vecchio = go;
        go = new GameObject[vecchio.Length + n];
        for (int x = 0; x != vecchio.Length; x++) {
            go[x] = vecchio[x];
        }
        for (int x = vecchio.Length; x != go.Length; x++) {
            go[x] = new GameObject();
        }
        return go;
    }

    /// <summary>
    /// Keeps the first Length-n entries and destroys the dropped tail; an n larger than the length
    /// makes the new size negative and the allocation throws.
    /// </summary>
    public static GameObject[] rimuovi(GameObject[] go, int n) {
        GameObject[] vecchio = go;
        go = new GameObject[vecchio.Length - n];
        for (int x = 0; x != vecchio.Length - n; x++) {
            go[x] = vecchio[x];
        }
        for (int x = vecchio.Length - n; x != vecchio.Length; x++) {
            Destroy(vecchio[x]);
        }
        return go;
    }

    public static SpriteRenderer[] rimuovi(SpriteRenderer[] go, int n) {
        SpriteRenderer[] vecchio = go;
        go = new SpriteRenderer[vecchio.Length - n];
        for (int x = 0; x != vecchio.Length - n; x++) {
            go[x] = vecchio[x];
        }
        // Destroy on a component removes only the SpriteRenderer and leaves its GameObject in the
        // scene.
        for (int x = vecchio.Length - n; x != vecchio.Length; x++) {
            Destroy(vecchio[x]);
        }
        return go;
    }

    public static SpriteRenderer[] aggiungi(SpriteRenderer[] go, int n) {
        SpriteRenderer[] vecchio = go;
        go = new SpriteRenderer[vecchio.Length + n];
        for (int x = 0; x != vecchio.Length; x++) {
            go[x] = vecchio[x];
        }
        for (int x = vecchio.Length; x != go.Length; x++) {
            // Each new renderer sits on its own new GameObject.
            go[x] = new GameObject().AddComponent<SpriteRenderer>();
        }
        return go;
    }

    /// <summary>
    /// Projects the centre and the bottom-right corner of the scaled collider box to the screen and
    /// doubles the offsets. A centre at (400,300) and a corner at (450,260) give a size of
    /// (100,80).
    /// </summary>
    public static Vector2 misura(GameObject go) {
        BoxCollider collider = go.GetComponent<BoxCollider>();
        Vector3 inizio = Camera.main.WorldToScreenPoint(go.renderer.bounds.center);
        Vector3 fine = go.renderer.bounds.center - go.transform.up * (collider.size.y / 2f * go.transform.localScale.y) + go.transform.right * (collider.size.x / 2f * go.transform.localScale.x);
        fine = Camera.main.WorldToScreenPoint(fine);
        return new Vector2((fine.x - inizio.x) * 2f, (inizio.y - fine.y) * 2f);
    }

    /// <summary>
    /// Screen height is the top point minus the bottom point of the scaled collider along the
    /// object's up axis.
    /// </summary>
    public static float misuray(GameObject go) {
        BoxCollider collider = go.GetComponent<BoxCollider>();
        Vector3 inizio = Camera.main.WorldToScreenPoint(go.renderer.bounds.center + go.transform.up * (collider.size.y / 2f * go.transform.localScale.y));
        Vector3 fine = Camera.main.WorldToScreenPoint(go.renderer.bounds.center - go.transform.up * (collider.size.y / 2f * go.transform.localScale.y));
        return inizio.y - fine.y;
    }

    /// <summary>
    /// Horizontal screen span from the left collider edge of the first object to the right edge of
    /// the last one. The array needs at least one object; with exactly one, this is that object's
    /// own width.
    /// </summary>
    public static float misura_scritta(GameObject[] go) {
        int tot = go.Length - 1;
        BoxCollider collider1 = go[tot].GetComponent<BoxCollider>();
        BoxCollider collider = go[0].GetComponent<BoxCollider>();
        Vector3 inizio = go[0].renderer.bounds.center - go[0].transform.right * (collider.size.x / 2f * go[0].transform.localScale.x);
        Vector3 fine = go[tot].renderer.bounds.center + go[tot].transform.right * (collider1.size.x / 2f * go[tot].transform.localScale.x);
        fine = Camera.main.WorldToScreenPoint(fine);
        inizio = Camera.main.WorldToScreenPoint(inizio);
        return fine.x - inizio.x;
    }
}
