/*
 * Exercises the main menu through Anfitrion commands and direct calls: Jugar storing the chosen
 * options in a persistent EstadoJuego, lock counts per difficulty, panels closed by escape, ad
 * consent, the ad-removal purchase, typed errors, language and camera sensitivity. Settings are
 * checked both on the live objects and through single-letter CentroDeDatos keys, and reloading
 * EscenaMenu with Motor.CargarEscena and one Motor.Paso shows what survives a scene change.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Base
{
    static InterstitialManager Anuncios => EasyGoogleMobileAds.GetInterstitialManager();

    [Fact]
    public void J1_jugar_guarda_las_opciones_muestra_la_carga_y_abre_el_patio()
    {
        Sesion("elegir Dificultad 2", "elegir BloqueosAdicionales si");
        AdministradorCodigo.administradorCodigo.codigo = "4321";
        // The loading panel shows at once, but the yard scene only loads on the next Motor.Paso.
        De<EstadoMenu>("Menu").Jugar();
        Assert.True(Obj("Cargando").activeSelf);
        Motor.Paso();

        EstadoJuego e = EstadoJuego.estadoJuego;
        Assert.Equal("EscenaPatio", Motor.escenaActual);
        // Index 2 maps to Normal, with no creaking floors and no ghost mode, and the code set
        // above becomes codigoEnEscena.
        Assert.Equal(EstadoJuego.Dificultad.Normal, e.dificultad);
        Assert.True(e.bloqueosAdicionales);
        Assert.False(e.pisosCrujen);
        Assert.False(e.modoFantasma);
        Assert.Equal("4321", e.codigoEnEscena);

        // It survives the loads, and the menu's new copy destroys itself.
        Motor.CargarEscena("EscenaMenu");
        Motor.Paso();
        // The copy created by Jugar is still the one in use, and no second EstadoJuego remains.
        Assert.Same(e, EstadoJuego.estadoJuego);
        Assert.Single(Object.FindObjectsOfType<EstadoJuego>());
    }

    /// <summary>
    /// Indices 0 and 1 make floors creak, 3 does not, and 4 adds ghost mode; index 2 is covered by
    /// the test above.
    /// </summary>
    [Theory]
    [InlineData(0, true, false)]
    [InlineData(1, true, false)]
    [InlineData(3, false, false)]
    [InlineData(4, true, true)]
    public void J1_pisos_que_crujen_y_modo_fantasma_segun_la_dificultad(int dificultad, bool crujen, bool fantasma)
    {
        Sesion("elegir Dificultad " + dificultad, "llamar Menu Jugar");
        Assert.Equal(crujen, EstadoJuego.estadoJuego.pisosCrujen);
        Assert.Equal(fantasma, EstadoJuego.estadoJuego.modoFantasma);
    }

    [Fact]
    public void J1_bloqueos_por_dificultad()
    {
        EstadoMenu menu = De<EstadoMenu>("Menu");
        // A sixth option is added so index 5 exists; it gives -1 whether or not extras are on.
        menu.dificultadCheck.options.Add(new UnityEngine.UI.Dropdown.OptionData("Otra"));
        // Indices 0 to 4 give 6, 5, 4, 3, 6 without extras and 6, 6, 5, 4, 6 with them: extras add
        // one except at 0 and 4.
        int[] sin = { 6, 5, 4, 3, 6, -1 }, con = { 6, 6, 5, 4, 6, -1 };
        for (int d = 0; d < 6; d++)
        {
            Sesion("elegir Dificultad " + d, "elegir BloqueosAdicionales no");
            Assert.Equal(sin[d], menu.BloqueosPorDificultad());
            Ok("elegir BloqueosAdicionales si");
            Assert.Equal(con[d], menu.BloqueosPorDificultad());
        }
    }

    [Fact]
    public void J2_paneles_y_escape()
    {
        // The argument delays opening by that many seconds: the folder stays closed until the 0.5
        // s wait, and while a panel is open the remove-ads button hides.
        Ok("llamar Menu ActivarCarpeta 0.5");
        Assert.False(Obj("Carpeta").activeSelf);
        Ok("esperar 0.5");
        Assert.True(Obj("Carpeta").activeSelf);
        Assert.False(Obj("EliminarAnuncios").activeSelf);

        Sesion("llamar Menu ActivarOpciones 0.2", "esperar 0.2", "llamar Menu ActivarCodigoCartel", "llamar Menu ActivarOpcionesDePrivacidad");
        Assert.True(Obj("Opciones").activeSelf && Obj("CodigoCartel").activeSelf && Obj("Privacidad").activeSelf);
        Assert.True(Sono("seleccionar"));

        Motor.historial.Clear();
        // Escape closes all four panels at once, plays seleccionar_2 and shows the remove-ads
        // button again.
        Ok("tecla escape");
        foreach (string panel in new[] { "Carpeta", "Opciones", "CodigoCartel", "Privacidad" }) Assert.False(Obj(panel).activeSelf);
        Assert.True(Obj("EliminarAnuncios").activeSelf);
        Assert.True(Sono("seleccionar_2"));

        Sesion("llamar Menu ActivarOpciones 0", "esperar 0.1", "llamar Menu DesactivarOpciones", "llamar Menu ActivarCodigoCartel", "llamar Menu DesactivarCodigoCartel");
        Assert.False(Obj("Opciones").activeSelf || Obj("CodigoCartel").activeSelf);

        Motor.historial.Clear();
        // Opening the difficulty dropdown plays seleccionar and choosing from it plays
        // seleccionar_2.
        Ok("llamar Menu selector_de_dificultad_desplegado");
        Assert.True(Sono("seleccionar"));
        Ok("elegir Dificultad 3");
        Assert.True(Sono("seleccionar_2"));
    }

    [Fact]
    public void J3_consentimiento_de_anuncios()
    {
        // Personalized ads are on by default; rejecting closes the panel and saves 1 under "a",
        // which still holds after a menu reload.
        Assert.True(Anuncios.personalizados);
        Ok("llamar Menu ActivarOpcionesDePrivacidad");
        Ok("llamar Menu RechazarAnunciosPersonalizados");
        Assert.False(Obj("Privacidad").activeSelf);
        Assert.False(Anuncios.personalizados);
        Assert.Equal(1, CentroDeDatos.CargarInt("a"));

        Motor.CargarEscena("EscenaMenu");
        Motor.Paso();
        Assert.False(Anuncios.personalizados);

        // Accepting turns them back on and saves 0.
        Ok("llamar Menu AceptarAnunciosPersonalizados");
        Assert.True(Anuncios.personalizados);
        Assert.Equal(0, CentroDeDatos.CargarInt("a"));

        Ok("llamar Menu AbrirOpcionesDePrivacidadEnElNavegador");
        Assert.Contains("Abrir: https://privacy-policy.example/pagina-principal", Motor.historial);
    }

    [Fact]
    public void J4_la_tienda_rechaza_la_compra_y_solo_una_compra_completada_quita_los_anuncios()
    {
        // Calling Eliminar directly is refused with an error message, while tapping the button
        // starts a purchase that the store fails, so the button stays and "p" stays 0.
        Assert.NotNull(Anfitrion.Ejecutar("llamar EliminarAnuncios Eliminar"));
        Ok("tocar EliminarAnuncios");
        Assert.Contains(Motor.historial, l => l.StartsWith("OnPurchaseFailed: FAIL. Product: 'eliminar_publicidad'"));
        Assert.True(Obj("EliminarAnuncios").activeSelf);
        Assert.Equal(0, CentroDeDatos.CargarInt("p"));

        // Only a completed purchase of the ad-removal product saves "p" as 1 and hides the button.
        IAPManager.iapManager.ProcessPurchase(new PurchaseEventArgs(new Product(IAPManager.ELIMINAR_PUBLICIDAD)));
        Assert.Equal(1, CentroDeDatos.CargarInt("p"));
        Assert.False(Obj("EliminarAnuncios").activeSelf);

        // A full restart over the same data folder keeps the button hidden even after escape,
        // prepares no interstitial, and MostrarIntersticial shows nothing.
        Motor.Reiniciar();
        Anfitrion.Iniciar();
        Assert.False(Obj("EliminarAnuncios").activeSelf);
        Ok("tecla escape");
        Assert.False(Obj("EliminarAnuncios").activeSelf);
        Assert.DoesNotContain(Motor.historial, l => l.StartsWith("Anuncios: intersticial preparado"));
        int mostrados = Anuncios.mostrados;
        Publicidad.publicidad.MostrarIntersticial();
        Assert.Equal(mostrados, Anuncios.mostrados);
    }

    [Fact]
    public void el_ejemplo_responde_a_los_errores_tipeados_y_sigue()
    {
        // Each malformed command returns a message instead of throwing, and leaves the difficulty
        // at 1 and nothing saved under "i".
        foreach (string c in new[] { "mirar Menu", "elegir Dificultad x", "elegir Dificultad 9", "elegir Idioma 99", "llamar Menu ActivarCarpeta abc" })
            Assert.NotNull(Anfitrion.Ejecutar(c));
        Assert.Equal(1, De<UnityEngine.UI.Dropdown>("Dificultad").value);
        Assert.Equal(0, CentroDeDatos.CargarInt("i"));
        Sesion("llamar Menu Jugar");
        // An unknown method is refused, and "ir" is refused until the eyes have opened after 6.7
        // s.
        Assert.NotNull(Anfitrion.Ejecutar("llamar Exterior Saltar"));
        Sesion("llamar Exterior SaltarAnimacion", "esperar 1.6");
        Assert.NotNull(Anfitrion.Ejecutar("ir Martillo"));
        Sesion("esperar 6.7", "ir Martillo");
    }

    [Fact]
    public void J5_el_idioma_elegido_se_muestra_al_volver()
    {
        // The language dropdown starts at 0; choosing 2 reaches the language manager and the
        // dropdown shows 2 after a menu reload.
        Assert.Equal(0, De<UnityEngine.UI.Dropdown>("Idioma").value);
        Ok("elegir Idioma 2");
        Assert.Equal(2, ManagerIdioma.managerIdioma.ObtenerIdioma());
        Motor.CargarEscena("EscenaMenu");
        Motor.Paso();
        Assert.Equal(2, De<UnityEngine.UI.Dropdown>("Idioma").value);
    }

    [Fact]
    public void J6_sensibilidad_de_la_camara()
    {
        FP_CameraLook camara = De<FP_CameraLook>("CamaraMenu");
        // Opening the options panel syncs the slider and the saved "s" value to the camera's
        // current sensitivity.
        Sesion("llamar Menu ActivarOpciones 0", "esperar 0.1");
        Assert.Equal(camara.LookSensitivity, De<UnityEngine.UI.Slider>("Sensibilidad").value);
        Assert.Equal(camara.LookSensitivity, CentroDeDatos.CargarFloat("s"));

        // Moving the slider updates the camera and the save at once; after a reload both the
        // slider and the new camera read 3.5.
        Ok("elegir Sensibilidad 3.5");
        Assert.Equal(3.5f, camara.LookSensitivity);
        Assert.Equal(3.5f, CentroDeDatos.CargarFloat("s"));

        Motor.CargarEscena("EscenaMenu");
        Sesion("llamar Menu ActivarOpciones 0", "esperar 0.1");
        Assert.Equal(3.5f, De<UnityEngine.UI.Slider>("Sensibilidad").value);
        Assert.Equal(3.5f, De<FP_CameraLook>("CamaraMenu").LookSensitivity);
    }
}
