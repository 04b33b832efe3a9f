// Stand-in for Unity's UI, event-system, scene-management and navigation modules: the controls'
// values (a dropdown's within its options), the pointer handler, scene loads through the host's
// builders, and a navigation agent that walks straight to its destination.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
    /// <summary>Its value is always one of its options, as Unity's.</summary>
    public class Dropdown : Behaviour
    {
        int valor;
        public List<OptionData> options = new List<OptionData>();
        public int value { get => valor; set { if (options.Count > 0) valor = Math.Clamp(value, 0, options.Count - 1); } }

        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
    }
    public class Toggle : Behaviour { public bool isOn; }
    public class Slider : Behaviour { public float value; }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string nombre) => Motor.PedirEscena(nombre);
        public static AsyncOperation LoadSceneAsync(string nombre)
        {
            Motor.PedirEscena(nombre);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        Vector3? destino;

        public Vector3 destination { get => destino ?? transform.position; set => destino = value; }
        public bool pathPending => false;
        /// <summary>The straight distance on the floor plane.</summary>
        public float remainingDistance
        {
            get
            {
                Vector3 d = destination - transform.position;
                return new Vector3(d.x, 0, d.z).magnitude;
            }
        }

        public bool Warp(Vector3 posicion)
        {
            transform.position = posicion;
            destino = null;
            return true;
        }

        internal void Mover(float dt)
        {
            if (!isActiveAndEnabled || isStopped || destino == null) return;
            float falta = remainingDistance - stoppingDistance;
            if (falta <= 0) return;
            Vector3 d = destination - transform.position;
            d = new Vector3(d.x, 0, d.z).normalized;
            transform.position += d * System.Math.Min(speed * dt, falta + 0.001f);
            transform.rotation = Quaternion.LookRotation(d);
        }
    }
}
