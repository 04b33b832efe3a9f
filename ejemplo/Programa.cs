using System;
using UnityEngine;

/// <summary>
/// The example: the host's part of the engine. It builds each scene the scripts load, starts at
/// EscenaMenu and reads the player's commands from standard input until it ends.
/// </summary>
public static class Programa
{
    static string ultima;
    static int repetida;

    public static void Main()
    {
        Motor.registro += Imprimir;
        Anfitrion.Iniciar();
        Console.WriteLine(Anfitrion.Estado());
        string linea;
        while ((linea = Console.ReadLine()) != null)
        {
            if (linea.Trim().Length == 0) continue;
            Console.WriteLine("> " + linea.Trim());
            string error = Anfitrion.Ejecutar(linea);
            Cerrar();
            Console.WriteLine(error ?? Anfitrion.Estado());
        }
    }

    /// <summary>Log lines print as they happen; a line repeated at once is counted instead.</summary>
    static void Imprimir(string linea)
    {
        if (linea == ultima) { repetida++; return; }
        Cerrar();
        ultima = linea;
        Console.WriteLine("  " + linea);
    }

    static void Cerrar()
    {
        if (repetida > 0) Console.WriteLine($"  (x{repetida + 1})");
        repetida = 0;
        ultima = null;
    }
}
