/*
 * Turns typed command lines into game input and reports the game's state after them. Iniciar
 * registers the scene builders, loads the menu scene and steps Motor once, and it has to run
 * before Ejecutar. Ejecutar handles esperar and tecla itself. For the other verbs it looks up an
 * active object by name and passes it to Llamar, Elegir, Ir or the camera, and a command that
 * succeeds ends with two Motor.Paso calls. Llamar and Elegir read the tables Escenas fills while
 * building a scene, and Estado builds one status line from the scene's singletons.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's input as typed commands, one per line, and the status line printed after each.
/// </summary>
public static class Anfitrion
{
    /// <summary>
    /// Every parse and format here uses the invariant culture, so "0.5" reads as one half and times
    /// print with a dot whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo cultura = CultureInfo.InvariantCulture;

    public static void Iniciar()
    {
        Escenas.Registrar();
        Motor.CargarEscena("EscenaMenu");
        Motor.Paso();
    }

    /// <summary>Runs one command; the answer is an error message, or null when it ran.</summary>
    public static string Ejecutar(string linea)
    {
        // Runs of spaces collapse, so "  ir   Puerta " gives ["ir", "Puerta"]. A blank line gives
        // no words and counts as run.
        string[] p = linea.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return null;
        // NumberStyles.Float allows no thousands separator. So "esperar 1,5" fails here, is not in
        // the verb list below, and gets the usage text.
        if (p[0] == "esperar" && p.Length == 2 && float.TryParse(p[1], NumberStyles.Float, cultura, out float s))
        {
            Motor.Avanzar(s);
            return null;
        }
        if (p[0] == "tecla" && p.Length == 2)
        {
            Motor.Pulsar(p[1]);
            Motor.Paso();
            Motor.Paso();
            return null;
        }
        if (p.Length < 2 || !new[] { "tocar", "llamar", "elegir", "ir", "mirar" }.Contains(p[0]))
            return "Comandos: tecla K | tocar OBJ | llamar OBJ METODO [ARG] | elegir OBJ VALOR | ir OBJ | mirar OBJ | esperar S";
        GameObject g = Motor.Objeto(p[1]);
        // An object that exists but is inactive in the hierarchy, such as one under a hidden
        // panel, gets the same answer as a missing one.
        if (g == null || !g.activeInHierarchy) return "No hay ningun objeto activo llamado " + p[1];
        string error = null;
        switch (p[0])
        {
            case "tocar":
                // Each pointer-down handler on the object gets its own new event. An object with
                // no handler does nothing, but the command still counts as success.
                foreach (IPointerDownHandler h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
                break;
            case "llamar":
                error = p.Length < 3 ? "Falta el metodo" : Llamar(g, p[2], p.Length > 3 ? p[3] : null);
                break;
            case "elegir":
                error = p.Length < 3 ? "Falta el valor" : Elegir(g, p[2]);
                break;
            case "ir":
                error = Ir(g);
                break;
            case "mirar":
                Transform camara = Camara();
                if (camara == null) error = "No hay camara del jugador";
                else camara.LookAt(g.transform);
                break;
        }
        if (error == null) { Motor.Paso(); Motor.Paso(); }
        return error;
    }

    static Transform Camara() => UnityEngine.Object.FindObjectOfType<Camara>()?.transform;

    /// <summary>Only what a button or event of the scene is wired to.</summary>
    static string Llamar(GameObject g, string metodo, string arg)
    {
        if (!Escenas.botones.Contains(g.name + " " + metodo)) return "Ningun boton de la escena llama a " + g.name + " " + metodo;
        foreach (Component c in g.GetComponents<Component>())
        {
            // Methods match by public name and by parameter count: zero without an argument, one
            // with it. Components are searched in GetComponents order and the first match is the
            // only one invoked.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            object[] args;
            // The text is converted to the parameter's type, for example "0.5" to a float. Only a
            // FormatException becomes a message.
            try { args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, cultura) }; }
            catch (FormatException) { return "Valor no valido: " + arg; }
            m.Invoke(c, args);
            return null;
        }
        return g.name + " no tiene el metodo " + metodo;
    }

    static string Elegir(GameObject g, string valor)
    {
        // Dropdown is tried first, then Toggle, then Slider. A Toggle turns on only for "si", "1"
        // or "true", and any other word turns it off.
        if (g.GetComponent<Dropdown>() is Dropdown d)
        {
            // With five options, "5" or "-1" is refused with "ofrece de 0 a 4".
            if (!int.TryParse(valor, NumberStyles.Integer, cultura, out int i) || i < 0 || i >= d.options.Count)
                return g.name + " ofrece de 0 a " + (d.options.Count - 1);
            d.value = i;
        }
        else if (g.GetComponent<Toggle>() is Toggle t) t.isOn = valor == "si" || valor == "1" || valor == "true";
        else if (g.GetComponent<Slider>() is Slider s)
        {
            if (!float.TryParse(valor, NumberStyles.Float, cultura, out float f)) return "Valor no valido: " + valor;
            s.value = f;
        }
        else return g.name + " no es un control";
        // The handler registered under the object's name runs after the new value is set. A
        // control with no entry only changes value.
        if (Escenas.al_cambiar.TryGetValue(g.name, out Action accion)) accion();
        return null;
    }

    /// <summary>
    /// Walks the player to the object: in front of it, facing it, on the floor below it, or into it
    /// when it is a zone. The walk takes a third of a second, and only while the joystick is shown.
    /// </summary>
    static string Ir(GameObject g)
    {
        FP_Controller control = UnityEngine.Object.FindObjectOfType<FP_Controller>();
        if (control == null || !control.enabled || !UI_Canvas.ui_canvas.joystick.activeInHierarchy) return "El jugador no se puede mover ahora";
        Vector3 destino = g.transform.position;
        // A zone is an object with no Elemento and at least one trigger collider, which is what
        // Escenas.Zona builds.
        bool zona = g.GetComponent<Elemento>() == null && g.GetComponents<Collider>().Any(c => c.isTrigger);
        // The ray starts half a unit above the target, goes down at most 20 units and hits only
        // PisoAgente. With no hit the floor is at 0, and the player stands one unit above the
        // floor.
        float piso = Physics.Raycast(destino + Vector3.up * 0.5f, -Vector3.up, out RaycastHit hit, 20, LayerMask.GetMask("PisoAgente")) ? hit.point.y : 0;
        if (zona)
        {
            // Up to the zone's edge first, then into it.
            control.transform.position = new Vector3(destino.x, piso + 1, g.GetComponent<Collider>().bounds.min.z - 0.8f);
            // For Caida, which is 3 wide at z 0, bounds.min.z is -1.5, so the first stop is z -2.3
            // and it lasts one step.
            Motor.Paso();
        }
        // Other objects are approached from 1.2 units on the -z side: a door at z 18 puts the
        // player at z 16.8.
        control.transform.position = new Vector3(destino.x, piso + 1, zona ? destino.z : destino.z - 1.2f);
        Camara().LookAt(zona ? destino + Vector3.forward : destino);
        control.enMovimiento = true;
        Motor.Avanzar(0.32f);
        control.enMovimiento = false;
        return null;
    }

    /// <summary>Scene, time, element in view and its action, item in hand, hour, killer, player.</summary>
    public static string Estado()
    {
        string linea = $"[{Motor.escenaActual} t={Time.time.ToString("0.00", cultura)}]";
        // Panels are listed if they are active themselves, in this fixed order, even when a parent
        // is inactive.
        if (Motor.escenaActual == "EscenaMenu")
            return linea + " paneles: " + string.Join(", ", new[] { "Carpeta", "Opciones", "Privacidad", "CodigoCartel", "EliminarAnuncios" }
                .Where(n => Motor.Objeto(n) != null && Motor.Objeto(n).activeSelf));
        if (Motor.escenaActual != "EscenaJuego" || !Cartera.cartera) return linea;
        Elemento vista = Vista.vista ? Vista.vista.elemento_en_vista : null;
        Elemento mano = Cartera.cartera.obtener_contenido();
        Jugador jugador = UnityEngine.Object.FindObjectOfType<Jugador>();
        return linea + $" vista: {(vista ? vista.name + " (" + vista.accion + ")" : "nada")} | mano: {(mano ? mano.name : "vacia")}"
             + $" | hora: {EstadoEscena.estadoEscena.ObtenerHoraEnTexto()} | psicopata: {EstadoPsicopata()}{Distancia()} | jugador: {(jugador == null ? "fuera" : jugador.muerto ? "muerto" : "vivo")}";
    }

    /// <summary>
    /// The first check that holds decides: a fainted killer whose chase state is enabled still
    /// reads desmayado.
    /// </summary>
    public static string EstadoPsicopata()
    {
        Psicopata p = UnityEngine.Object.FindObjectOfType<Psicopata>();
        if (p == null) return "ausente";
        if (p.desmayado) return "desmayado";
        if (p.atacando) return "atacando";
        if (p.EstadoPersecucion.enabled) return "persiguiendo";
        if (p.EstadoAlerta.enabled) return "alerta";
        if (p.EstadoPatrulla.enabled) return "patrullando";
        return "dormido";
    }

    /// <summary>
    /// The result keeps its leading space, for example " a 3.4 m", and is empty when either is
    /// missing, so Estado appends it directly.
    /// </summary>
    static string Distancia()
    {
        Psicopata p = UnityEngine.Object.FindObjectOfType<Psicopata>();
        Jugador j = UnityEngine.Object.FindObjectOfType<Jugador>();
        return p == null || j == null ? "" : " a " + Vector3.Distance(p.transform.position, j.transform.position).ToString("0.0", cultura) + " m";
    }
}
