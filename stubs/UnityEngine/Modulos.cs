// Stand-in for Unity's smaller modules: input, log, application, JSON, inspector attributes,
// Animator (states, parameters and the animation events the host attaches), audio (sounds played
// are logged by clip name), camera, particles, renderers, plain asset types and PNG images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// A name that is not a known key just gives false here, whereas Unity throws an
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKeyDown(string tecla) => Motor.teclas.Contains(tecla);
        public static bool GetKeyDown(KeyCode tecla) => GetKeyDown(tecla.ToString().ToLowerInvariant());
    }

    public static class Debug
    {
        public static void Log(object mensaje) => Motor.Log(mensaje?.ToString());
    }

    public static class Application
    {
        /// <summary>The data folder: the DATOS_JUEGO setting, or a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string ruta = Environment.GetEnvironmentVariable("DATOS_JUEGO");
                if (string.IsNullOrEmpty(ruta))
                    ruta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "juego");
                Directory.CreateDirectory(ruta);
                return ruta;
            }
        }

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url) => Motor.Log("Abrir: " + url);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opciones = new JsonSerializerOptions { IncludeFields = true, Converters = { new Referencias() } };
        /// <summary>
        /// With IncludeFields, System.Text.Json writes and reads public properties as well as
        /// public fields. Unity's JsonUtility ignores properties.
        /// </summary>
        public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), opciones);
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, opciones); }
            catch (JsonException e) { throw new ArgumentException(e.Message, e); }
        }

        /// <summary>As in Unity, a field that holds an engine object is written as its instance ID,
        /// which finds the object again only in the same run.</summary>
        sealed class Referencias : JsonConverterFactory
        {
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) =>
                (JsonConverter)Activator.CreateInstance(typeof(Referencia<>).MakeGenericType(t));
        }

        sealed class Referencia<T> : JsonConverter<T> where T : Object
        {
            public override void Write(Utf8JsonWriter w, T o, JsonSerializerOptions op)
            {
                if (o) Object.porId[o.instanceID] = new WeakReference<Object>(o);
                w.WriteStartObject();
                w.WriteNumber("instanceID", o ? o.instanceID : 0);
                w.WriteEndObject();
            }
            public override T Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions op)
            {
                using JsonDocument d = JsonDocument.ParseValue(ref r);
                return d.RootElement.TryGetProperty("instanceID", out JsonElement id) && Object.porId.TryGetValue(id.GetInt32(), out var w)
                    && w.TryGetTarget(out Object o) && o ? o as T : null;
            }
        }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class TextAreaAttribute : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string titulo) { } }

    public class Animator : Behaviour
    {
        public float speed = 1;
        float tiempo;
        readonly Dictionary<string, int> enteros = new Dictionary<string, int>();
        readonly Dictionary<string, string> transiciones = new Dictionary<string, string>();
        readonly List<(string estado, float tiempo, string metodo, object valor)> eventos = new List<(string, float, string, object)>();

        public string estadoActual { get; private set; }

        public void Play(string estado) { estadoActual = estado; tiempo = 0; }
        public void Rebind() { estadoActual = null; tiempo = 0; }
        /// <summary>
        /// An unknown parameter name gives 0 silently, whereas Unity also logs a warning that the
        /// parameter does not exist.
        /// </summary>
        public int GetInteger(string nombre) => enteros.TryGetValue(nombre, out int v) ? v : 0;
        public void SetInteger(string nombre, int valor)
        {
            if (GetInteger(nombre) == valor && enteros.ContainsKey(nombre)) return;
            enteros[nombre] = valor;
            // The matching state starts at once inside SetInteger, whereas Unity weighs its
            // controller's transitions during its own update.
            if (transiciones.TryGetValue(nombre + "=" + valor, out string estado)) Play(estado);
        }

        /// <summary>Host: the state a parameter's value leads to.</summary>
        public void AgregarTransicion(string parametro, int valor, string estado) => transiciones[parametro + "=" + valor] = estado;
        /// <summary>Host: an animation event, sent to this object once the state has played that long.</summary>
        public void AgregarEvento(string estado, float segundos, string metodo, object valor = null) => eventos.Add((estado, segundos, metodo, valor));

        internal void Avanzar(float dt)
        {
            if (!isActiveAndEnabled || estadoActual == null) return;
            string estado = estadoActual;
            float antes = tiempo;
            tiempo += dt * speed;
            foreach (var e in eventos.Where(e => e.estado == estado && e.tiempo > antes && e.tiempo <= tiempo).ToList())
                if (estadoActual == estado) gameObject.SendMessage(e.metodo, e.valor);
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string nombre, float duracion = 1f) { name = nombre; length = duracion; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float volumen = 1;
        public float volume { get => volumen; set => volumen = Math.Clamp(value, 0f, 1f); }
        public bool loop;
        public bool playOnAwake;
        bool sonando;
        double inicio;

        public bool isPlaying => sonando && isActiveAndEnabled && (loop || clip == null || Time.tiempo - inicio < clip.length);

        public void Play()
        {
            // A disabled source stays silent with no message, whereas Unity logs a warning that a
            // disabled audio source cannot play.
            if (!isActiveAndEnabled) return;
            sonando = true;
            inicio = Time.tiempo;
            if (clip != null) Motor.Log("♪ " + clip.name);
        }
        public void Stop() => sonando = false;

        /// <summary>
        /// Only the clip name is logged and the position and volume are ignored, whereas Unity
        /// makes a temporary object with an AudioSource at that point to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 posicion, float volumen = 1f)
        {
            if (clip != null) Motor.Log("♪ " + clip.name);
        }

        internal override void AlHabilitar() { if (playOnAwake) Play(); }
        internal override void AlDeshabilitar() => Stop();
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only the flag changes: no particles are emitted, and child systems are not played as
        /// Unity's Play does by default.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string nombre) { name = nombre; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[1];
        /// <summary>
        /// The shared first material is returned as it is, whereas Unity's getter hands back an
        /// instance for this renderer alone. Here a colour change reaches every renderer holding
        /// that material.
        /// </summary>
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        internal byte[] pixeles = new byte[0];
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixeles = new byte[width * height * 4]; }
    }

    /// <summary>Unity's PNG encoding and image loading, handed on to the stb ports (RGBA pixels).</summary>
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D t)
        {
            MemoryStream png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(t.pixeles, t.width, t.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }

        /// <summary>False, as in Unity, when the data is no image it can read.</summary>
        public static bool LoadImage(this Texture2D t, byte[] datos)
        {
            StbImageSharp.ImageResult imagen;
            try { imagen = StbImageSharp.ImageResult.FromMemory(datos, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            t.width = imagen.Width; t.height = imagen.Height; t.pixeles = imagen.Data;
            return true;
        }
    }
}
