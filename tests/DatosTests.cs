/*
 * Checks CentroDeDatos' round trip of ints, floats, strings, int arrays and textures through one
 * .dat file per key in Base's test folder. A key never saved reads as 0, an empty string or a null
 * array.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DatosTests : Base
{
    [Fact]
    public void J7_cada_tipo_vuelve_de_su_archivo_y_lo_que_falta_o_se_dano_se_lee_vacio()
    {
        CentroDeDatos.GuardarInt("n", 7);
        CentroDeDatos.GuardarFloat("f", 1.5f);
        CentroDeDatos.GuardarString("t", "hola");
        CentroDeDatos.GuardarArrayInt("v", new[] { 1, 2, 3 });
        CentroDeDatos.GuardarTexture2D("x", new[] { new Texture2D(4, 2) });
        Assert.True(File.Exists(Path.Combine(datos, "n.dat")));

        Assert.Equal(7, CentroDeDatos.CargarInt("n"));
        Assert.Equal(1.5f, CentroDeDatos.CargarFloat("f"));
        Assert.Equal("hola", CentroDeDatos.CargarString("t"));
        Assert.Equal(new[] { 1, 2, 3 }, CentroDeDatos.CargarArrayInt("v"));
        // A later run, where no texture of this one is left: the saved ones still load.
        Motor.Reiniciar();
        Texture2D textura = CentroDeDatos.CargarTexture2D("x")[0];
        Assert.Equal((4, 2), (textura.width, textura.height));

        Assert.Equal(0, CentroDeDatos.CargarInt("falta"));
        Assert.Equal(string.Empty, CentroDeDatos.CargarString("falta"));
        Assert.Null(CentroDeDatos.CargarArrayInt("falta"));

        // A file with unreadable contents reads as 0 instead of throwing.
        File.WriteAllText(Path.Combine(datos, "n.dat"), "{roto");
        Assert.Equal(0, CentroDeDatos.CargarInt("n"));
    }
}
