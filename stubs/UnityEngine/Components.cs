// Stand-in for Unity's built-in components and assets. No physics engine, renderer or sound device here:
// bodies, colliders and renderers hold their values; sound plays for its clip's length in unscaled time;
// the screen is blank and Texture2D writes real PNG files of it; the Android side answers as its plugins would.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Velocity is never integrated and gravity never applied here, since no physics engine steps
    /// the body as Unity's does.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        Material m_material;
        /// <summary>
        /// The first read makes a new white Material named after the object. Unity instead clones
        /// the renderer's shared material.
        /// </summary>
        public Material material { get { return m_material ?? (m_material = new Material { name = name }); } set { m_material = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set, which the host shows.</summary>
        public string lastTrigger { get; private set; }
        /// <summary>
        /// Only the trigger name is recorded: no state machine runs or changes state, unlike
        /// Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class ParticleSystem : Component
    {
        public float gravityModifier;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets the flag and emits nothing. The flag stays true until Stop, whereas
        /// Unity's non-looping system stops by itself after its duration.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    /// <summary>Plays its clip for the clip's length in unscaled time; no sound device here.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float m_time, m_startedAt;
        bool m_playing, m_paused;

        /// <summary>The last clip given to PlayOneShot, which the host shows.</summary>
        public AudioClip lastOneShot { get; private set; }

        public float time
        {
            get { return m_playing ? m_time + Time.unscaledTime - m_startedAt : m_time; }
            set { m_time = value; m_startedAt = Time.unscaledTime; }
        }

        public bool isPlaying
        {
            get
            {
                if (m_playing && clip != null && time >= clip.length) { m_playing = false; m_time = 0f; }
                return m_playing;
            }
        }

        public void Play()
        {
            m_playing = true;
            m_paused = false;
            m_startedAt = Time.unscaledTime;
        }
        public void Stop() { m_playing = m_paused = false; m_time = 0f; }
        public void Pause()
        {
            if (!isPlaying) return;
            m_time = time;
            m_playing = false;
            m_paused = true;
        }
        public void UnPause()
        {
            if (!m_paused) return;
            m_paused = false;
            m_playing = true;
            m_startedAt = Time.unscaledTime;
        }
        /// <summary>
        /// The clip is only recorded: nothing plays and isPlaying is untouched, unlike Unity, which
        /// plays the clip over the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object
    {
        /// <summary>Glyph caching has nothing to do without a renderer.</summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
    }

    public enum TextureFormat { RGB24 = 3 }

    /// <summary>Pixels in memory: ReadPixels reads the blank (black) screen, EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Texture
    {
        byte[] m_rgb;

        /// <summary>
        /// The format and mipChain arguments are ignored here: pixels are always kept as three
        /// bytes each with no mipmaps, unlike Unity, which honours both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            m_rgb = new byte[width * height * 3];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                Array.Clear(m_rgb, ((destY + y) * width + destX) * 3, Math.Min((int)source.width, width - destX) * 3);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(m_rgb, y * width * 3, width * 3);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads a PNG's size; false when the bytes are no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[0] != 137 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            // Only the size is read, and every pixel becomes black. Unity decodes the image's
            // pixels into the texture.
            m_rgb = new byte[width * height * 3];
            return true;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] buf = new byte[12 + data.Length];
            WriteBigEndian(buf, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            Array.Copy(data, 0, buf, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteBigEndian(buf, 8 + data.Length, ~crc);
            s.Write(buf);
        }

        static void WriteBigEndian(byte[] buf, int at, uint v)
        {
            buf[at] = (byte)(v >> 24);
            buf[at + 1] = (byte)(v >> 16);
            buf[at + 2] = (byte)(v >> 8);
            buf[at + 3] = (byte)v;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; font = other.font; }
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Immediate-mode buttons: Button is true for the one button whose label the host clicked.</summary>
    public static class GUI
    {
        static string s_clicked;
        public static GUISkin skin { get; } = new GUISkin();

        /// <summary>The host clicks the button with this label during the next frame's OnGUI.</summary>
        public static void Click(string label) { s_clicked = label; }

        /// <summary>
        /// The position and style are ignored and no mouse is read. The result is true once for the
        /// label passed to Click, where Unity tests a click inside the rect.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (s_clicked != text) return false;
            s_clicked = null;
            Debug.Log("GUI button clicked: " + text);
            return true;
        }
    }

    /// <summary>The Java side of the Android plugins: the current activity and the cross-promotion SDK.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "showLog":
                    Debug.Log("[Android log] " + args[0]);
                    break;
                case "AlvaraPormoInit":
                    Answer((string)args[2], "onInitSuccess", "init " + (string)args[1], "onPrepared", "prepared");
                    break;
                case "AlvaraPormoShow":
                    Answer((string)args[1], "onExposure", "shown", "onClosed", "closed");
                    break;
                default:
                    Debug.Log("[Android] " + className + "." + methodName + " has no Java side here");
                    break;
            }
        }

        /// <summary>Sends the answers to the receiver object on the next frame, as UnitySendMessage does.</summary>
        static void Answer(string receiver, params string[] messages)
        {
            PlayerLoop.NextFrame(() =>
            {
                GameObject go = GameObject.Find(receiver);
                for (int i = 0; go != null && i < messages.Length; i += 2) go.SendMessage(messages[i], messages[i + 1]);
            });
        }
    }
}
