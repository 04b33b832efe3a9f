/*
 * Saves and loads single values as JSON files named key.dat under Application.persistentDataPath.
 * Each Guardar method stores its value in a static field, and GuardarDatos copies only the field
 * named by tipo into a fresh Datos before writing. Each Cargar method calls CargarDatos, which
 * fills the matching static field, and then returns that field. A file holds just one value, so
 * saving under a key replaces anything saved there before, even of another type.
 */
using System.IO;
using UnityEngine;

public static class CentroDeDatos {

	/// <summary>
	/// Read once, when the class is first used.
	/// </summary>
	public static string rutaArchivo = Application.persistentDataPath;
	/// <summary>
	/// These statics carry values between Guardar and GuardarDatos and between CargarDatos and
	/// Cargar; calling GuardarDatos directly writes whatever the field last held.
	/// </summary>
	public static int datosInt;
	public static float datosFloat;
	public static string datosString;
    public static int[] datosArrayInt;
    public static Texture2D[] datosTexture2D;

	[System.Serializable]
	private class Datos {

		public int datosInt;
		public float datosFloat;
		public string datosString;
        public int[] datosArrayInt;
        // Each texture as its PNG in base64: a reference to a texture finds nothing in a later run.
        public string[] datosTexture2D;

    }

	public static void GuardarInt (string key, int valor) {

		datosInt = valor;

		GuardarDatos("Int", key);

	}
	public static int CargarInt (string key) {

		CargarDatos("Int", key);

		return datosInt;

	}

	public static void GuardarFloat (string key, float valor) {

		datosFloat = valor;

		GuardarDatos("Float", key);

	}
	public static float CargarFloat (string key) {

		CargarDatos("Float", key);

		return datosFloat;

	}

	public static void GuardarString (string key, string valor) {

		datosString = valor;

		GuardarDatos("String", key);

	}
	public static string CargarString (string key) {

		CargarDatos("String", key);

		return datosString;

	}

    public static void GuardarArrayInt(string key, int[] valor)
    {

        datosArrayInt = valor;

        GuardarDatos("ArrayInt", key);

    }
    public static int[] CargarArrayInt(string key)
    {

        CargarDatos("ArrayInt", key);

        return datosArrayInt;

    }

    public static void GuardarTexture2D (string key, Texture2D[] valor)
    {

        datosTexture2D = valor;

        GuardarDatos("Texture2D", key);

    }
    public static Texture2D[] CargarTexture2D (string key)
    {

        CargarDatos("Texture2D", key);

        return datosTexture2D;

    }

    public static void GuardarDatos (string tipo, string key) {

		Datos datos = new Datos();
		switch (tipo) {
		
		case ("Int"):
			datos.datosInt = datosInt;
			break;

		case ("Float"):
			datos.datosFloat = datosFloat;
			break;

		case ("String"):
			datos.datosString = datosString;
			break;

        case ("ArrayInt"):
            datos.datosArrayInt = datosArrayInt;
            break;

        case ("Texture2D"):
            // A null array stays null in the file; otherwise each texture is encoded to PNG and
            // then to base64.
            if (datosTexture2D != null)
                datos.datosTexture2D = System.Array.ConvertAll(datosTexture2D, t => System.Convert.ToBase64String(t.EncodeToPNG()));
            break;

        }

		// Example: key "nivel" writes to the file nivel.dat under rutaArchivo, replacing it whole.
		File.WriteAllText(rutaArchivo + "/" + key + ".dat", JsonUtility.ToJson(datos));

	}

	public static void CargarDatos (string tipo, string key) {

		if (File.Exists(rutaArchivo + "/" + key + ".dat")) {

			Datos datos;
			try {
				datos = JsonUtility.FromJson<Datos>(File.ReadAllText(rutaArchivo + "/" + key + ".dat"));
			}
			catch (System.ArgumentException) {
				datos = null;
			}
			// A parse that throws ArgumentException or yields null becomes an empty Datos, so the
			// requested field gets its default.
			if (datos == null)
				datos = new Datos();

			switch(tipo) {
			
			case ("Int"):
				datosInt = datos.datosInt;
				break;

			case ("Float"):
				datosFloat = datos.datosFloat;
				break;

			case ("String"):
				datosString = datos.datosString;
				break;

            case ("ArrayInt"):
                datosArrayInt = datos.datosArrayInt;
                break;

            case ("Texture2D"):
                datosTexture2D = datos.datosTexture2D == null ? null : System.Array.ConvertAll(datos.datosTexture2D, png => {
                    // The 2x2 size is only a start; LoadImage resizes the texture to the decoded
                    // image.
                    Texture2D textura = new Texture2D(2, 2);
                    textura.LoadImage(System.Convert.FromBase64String(png));
                    return textura;
                });
                break;

            }

		}
		else {

			// With no file, every static field is reset, not only the one asked for.
			datosInt = 0;
			datosFloat = 0;
			datosString = string.Empty;
            datosArrayInt = null;
            datosTexture2D = null;

        }

	}

}
