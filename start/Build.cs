// The start's helpers: make paths of objects with their components, and blank art of a size.
// They hold no game logic; the scenes in Scenes.cs use them.
using System;
using UnityEngine;

namespace Start
{
    static class Build
    {
        /// <summary>Makes (or finds) the objects along "a/b/c" under parent and adds the components to the last.</summary>
        public static GameObject Go(GameObject parent, string path, params Type[] components)
        {
            GameObject go = parent;
            foreach (string part in path.Split('/'))
            {
                Transform t = go == null ? null : go.transform.Find(part);
                if (t == null)
                {
                    var made = new GameObject(part);
                    if (go != null) made.transform.SetParent(go.transform, false);
                    go = made;
                }
                else go = t.gameObject;
            }
            foreach (Type c in components) go.AddComponent(c);
            return go;
        }

        public static GameObject Go(string path, params Type[] components) { return Go(null, path, components); }

        public static T C<T>(this GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }
        public static T C<T>(GameObject parent, string path) where T : Component { return Go(parent, path).C<T>(); }

        public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }
        public static GameObject At(this GameObject go, float x, float y, float z = 0) { go.transform.localPosition = new Vector3(x, y, z); return go; }
        public static GameObject Tag(this GameObject go, string tag) { go.tag = tag; return go; }

        public static SpriteRenderer Art(this GameObject go, int w, int h)
        {
            var r = go.C<SpriteRenderer>();
            r.sprite = Sprite.Blank(w, h);
            return r;
        }

        public static BoxCollider2D Box(this GameObject go, float w, float h, float ox = 0, float oy = 0)
        {
            var b = go.C<BoxCollider2D>();
            b.size = new Vector2(w, h);
            b.offset = new Vector2(ox, oy);
            b.isTrigger = true;
            return b;
        }

        public static UILabel Label(GameObject parent, string path, string text = "")
        {
            var l = C<UILabel>(parent, path);
            l.text = text;
            return l;
        }

        public static UISprite UISprite(GameObject parent, string path, string sprite = "")
        {
            var s = C<UISprite>(parent, path);
            s.spriteName = sprite;
            return s;
        }

        /// <summary>A SoundPlayer with a clip of each name, on the given layer.</summary>
        public static SoundPlayer Sound(this GameObject go, string layer, params string[] clips)
        {
            var p = go.C<SoundPlayer>();
            p._Layer = layer;
            p._Clips = Array.ConvertAll(clips, n => new AudioClip { name = n });
            return p;
        }

        public static Material Texture(this Renderer r, int w, int h)
        {
            r.material = new Material { mainTexture = new Texture2D(w, h) };
            return r.material;
        }

        public static GameObject Prefab(Func<GameObject> make) { return Host.Prefab(make); }

        /// <summary>What each button's click reaches (NGUI's onClick target): the button object to the target object.</summary>
        public static readonly System.Collections.Generic.Dictionary<GameObject, GameObject> Targets = new System.Collections.Generic.Dictionary<GameObject, GameObject>();

        /// <summary>Makes a button at path under parent whose click reaches target.</summary>
        public static GameObject Button(GameObject parent, string path, GameObject target)
        {
            var b = Go(parent, path);
            b.C<UIButton>();
            b.C<BoxCollider>();
            Targets[b] = target;
            return b;
        }
    }
}
