/*
 * Runs the level under xUnit. The constructor rebuilds it for every test by loading the scene,
 * which first empties the object list, and then runs one step, so each test starts with a fresh
 * player, fresh enemies and three visible icons. Tests send input through OnMover, OnDisparar and
 * OnGolpear with hand-made contexts and advance time with Motor.Avanzar. They check movement, shot
 * timing and damage, the punch area, enemy deaths, the turret, the restart, the music and which
 * actions CambioEstado lets start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.InputSystem.InputActionPhase;

// Una sola clase: la escena y el reloj del motor son compartidos
public class PruebasNivel
{
    readonly Jugador jugador;
    readonly GameObject giro;
    readonly GameObject[] iconos;

    public PruebasNivel()
    {
        Nivel.Registrar();
        SceneManager.LoadScene("Nivel");
        // Giro is looked up before the first step because it is hidden after that step, and Find
        // skips inactive objects.
        giro = GameObject.Find("Giro");
        Motor.Avanzar(Motor.Paso);
        jugador = GameObject.Find("Jugador").GetComponent<Jugador>();
        // Icons are kept as references so their activeSelf can still be read after they are
        // hidden.
        iconos = Enumerable.Range(0, 3).Select(i => GameObject.Find("Vida" + i)).ToArray();
    }

    static InputAction.CallbackContext Entrada(InputActionPhase fase, float x = 0, float y = 0) => new(fase, new Vector2(x, y));

    static GameObject Proyectil => GameObject.Find("Proyectil(Clone)");

    bool[] IconosVisibles => iconos.Select(i => i.activeSelf).ToArray();

    void Disparar()
    {
        jugador.OnDisparar(Entrada(Started));
        jugador.OnDisparar(Entrada(Canceled));
    }

    [Fact]
    public void MoverVaNormalizadoMiraHaciaDondeVaYSeDetieneAlSoltar()
    {
        var cuerpo = jugador.GetComponent<Rigidbody2D>();
        jugador.OnMover(Entrada(Started));
        jugador.OnMover(Entrada(Performed, -1, 1));
        Motor.Avanzar(0.1f);
        // Input (-1, 1) is normalized to 5 / √2 ≈ 3.536 per axis. Over 0.1 s, which is 5 steps of
        // 0.02, the player rises 0.354.
        Assert.Equal(-5 / MathF.Sqrt(2), cuerpo.linearVelocity.x, 3);
        Assert.Equal(5 / MathF.Sqrt(2), cuerpo.linearVelocity.y, 3);
        Assert.Equal(0.354f, jugador.transform.position.y, 3);
        Disparar();
        Motor.Avanzar(0.1f);
        // The last facing was left, so the shot ends up left of the player.
        Assert.True(Proyectil.transform.position.x < jugador.transform.position.x);

        // A shot pressed while moving right flies right, and releasing the move before the shot
        // leaves the player at rest.
        Motor.Avanzar(1f);
        jugador.OnMover(Entrada(Started));
        jugador.OnMover(Entrada(Performed, 1, 0));
        jugador.OnDisparar(Entrada(Started));
        jugador.OnMover(Entrada(Canceled));
        jugador.OnDisparar(Entrada(Canceled));
        Motor.Avanzar(0.1f);
        Assert.Equal(Vector2.zero, cuerpo.linearVelocity);
        Assert.True(Proyectil.transform.position.x > jugador.transform.position.x);
    }

    [Fact]
    public void ElDisparoVuelaYCuestaAlCangrejoSuDaño()
    {
        Disparar();
        Motor.Avanzar(0.1f);
        // At 10 units a second for 0.1 s, the projectile is at x = 1.
        Assert.Equal(1f, Proyectil.transform.position.x, 3);
        Motor.Avanzar(0.3f);
        // The boxes overlap the Cangrejo at x = 4 once the shot passes x = 3.25, so by 0.4 s it
        // has hit and is gone.
        Assert.Null(Proyectil);
        Assert.Equal(3 - jugador.ataqueDisparo.TipoAtaque.Daño, GameObject.Find("Cangrejo").GetComponent<Vida>().puntosDeVida);
    }

    [Fact]
    public void ElGolpeMuestraElGiroQueDañaYSoltarloLoOculta()
    {
        Assert.False(giro.activeSelf);
        jugador.OnGolpear(Entrada(Started));
        Assert.True(giro.activeSelf);
        Motor.Avanzar(0.1f);
        // The Rata starts with 2 points and loses the punch's damage.
        Assert.Equal(2 - jugador.ataqueGolpe.TipoAtaque.Daño, GameObject.Find("Rata").GetComponent<Vida>().puntosDeVida);
        jugador.OnGolpear(Entrada(Canceled));
        Assert.False(giro.activeSelf);
        Assert.True(jugador.GetComponent<CambioEstado>().Checar(Estado.Ninguno));
    }

    [Fact]
    public void MuerenElCangrejoLaMoscaLaRataYElMinio()
    {
        var cangrejo = GameObject.Find("Cangrejo").GetComponent<Vida>();
        bool cangrejoMuerto = false;
        cangrejo.onMuerte.AddListener(() => cangrejoMuerto = true);
        cangrejo.PerderVida(3);
        Assert.True(cangrejoMuerto);

        var mosca = GameObject.Find("Mosca");
        var rata = GameObject.Find("Rata");
        foreach (var enemigo in new[] { mosca, rata, GameObject.Find("Minio") })
            enemigo.GetComponent<Vida>().PerderVida(2);
        // Removals happen at the end of an engine step, so one step runs before they are checked.
        Motor.Avanzar(Motor.Paso);
        Assert.Null(GameObject.Find("Minio"));
        Assert.Null(mosca.GetComponent<RandomPatrol>());
        Assert.Null(mosca.GetComponent<Torreta>());
        Assert.Null(mosca.GetComponent<BoxCollider2D>());
        Assert.True(mosca.GetComponent<Animator>().GetBool("dead"));
        Assert.Null(rata.GetComponent<BasicChase>());
        Assert.Null(rata.GetComponent<AtaqueMelee>());
        Assert.Null(rata.GetComponent<BoxCollider2D>());
        Assert.True(rata.GetComponent<Animator>().GetBool("dead"));
        // Dead bodies stay for three seconds: they are present at 2.9 s and gone at 3.0 s.
        Motor.Avanzar(2.9f);
        Assert.NotNull(GameObject.Find("Mosca"));
        Motor.Avanzar(0.1f);
        Assert.Null(GameObject.Find("Mosca"));
        Assert.Null(GameObject.Find("Rata"));
    }

    [Fact]
    public void LaTorretaDisparaCadaIntervaloHastaTerminarYCadaGolpeOcultaUnIcono()
    {
        var torreta = GameObject.Find("Mosca").GetComponent<Torreta>();
        torreta.ComenzarAtaque();
        // The first turret hit arrives within 0.6 s and the second by 2.1 s, each hiding one icon.
        Motor.Avanzar(0.6f);
        Assert.Equal([false, true, true], IconosVisibles);
        Motor.Avanzar(1.5f);
        Assert.Equal([false, false, true], IconosVisibles);
        Assert.NotNull(GameObject.Find("ProyectilMosca(Clone)"));
        torreta.TerminarAtaque();
        Motor.Avanzar(1f);
        Assert.Null(GameObject.Find("ProyectilMosca(Clone)"));
    }

    [Fact]
    public void ElGolpeMortalReiniciaElNivelTresSegundosDespues()
    {
        var vida = jugador.GetComponent<VidaJugador>();
        vida.PerderVida(1);
        // A hit larger than the remaining health leaves 0, and the fatal hit hides only one more
        // icon.
        vida.PerderVida(5);
        Assert.Equal(0, vida.puntosDeVida);
        Assert.Equal([false, false, true], IconosVisibles);
        vida.PerderVida(1);
        // Hits after death change nothing.
        vida.PerderVida(1);
        Assert.Equal([false, false, true], IconosVisibles);

        Motor.Avanzar(2.9f);
        Assert.Same(jugador.gameObject, GameObject.Find("Jugador"));
        // The restart lands between 2.9 and 3.1 s, with a new Jugador object at 3 points.
        Motor.Avanzar(0.2f);
        var nuevo = GameObject.Find("Jugador");
        Assert.NotSame(jugador.gameObject, nuevo);
        Assert.Equal(3, nuevo.GetComponent<VidaJugador>().puntosDeVida);
        // The kept icon references belong to the cleared level, so the new icons are checked by
        // name.
        Assert.All(iconos, i => Assert.NotNull(GameObject.Find(i.name)));
    }

    [Fact]
    public void LaMusicaPoneYTocaLaCancionDeCadaZona()
    {
        var musica = GameObject.Find("Musica").GetComponent<MusicaAmbiental>();
        var fuente = musica.GetComponent<AudioSource>();
        musica.ReproducirMusica1();
        Assert.True(fuente.isPlaying);
        Assert.Same(musica.Musica1, fuente.clip);
        musica.ReproducirMusica2();
        Assert.Same(musica.Musica2, fuente.clip);
        musica.ReproducirMusicaBoss();
        Assert.Same(musica.MusicaBoss, fuente.clip);
    }

    [Fact]
    public void CambioEstadoDecideQueAccionPuedeEmpezar()
    {
        var estado = jugador.GetComponent<CambioEstado>();
        // While punching, a shot creates no projectile, but a move can start and takes over the
        // state.
        jugador.OnGolpear(Entrada(Started));
        Disparar();
        Assert.Null(Proyectil);
        jugador.OnMover(Entrada(Started));
        Assert.True(estado.Checar(Estado.Mover));
        jugador.OnGolpear(Entrada(Canceled));

        // While shooting, a punch does not show the Giro and the state stays Disparar, yet a move
        // still replaces it.
        jugador.OnDisparar(Entrada(Started));
        Assert.NotNull(Proyectil);
        jugador.OnGolpear(Entrada(Started));
        Assert.False(giro.activeSelf);
        Assert.True(estado.Checar(Estado.Disparar));

        jugador.OnMover(Entrada(Started));
        Assert.True(estado.Checar(Estado.Mover));

        // A punch started while moving takes over. Releasing the move then leaves Golpear in place
        // with the velocity at 0.
        jugador.OnMover(Entrada(Performed, 1, 0));
        jugador.OnGolpear(Entrada(Started));
        jugador.OnMover(Entrada(Canceled));
        Motor.Avanzar(0.1f);
        Assert.True(estado.Checar(Estado.Golpear));
        Assert.Equal(0f, jugador.GetComponent<Rigidbody2D>().linearVelocity.x);
    }

    [Fact]
    public void ElDisparoEsperaNueveDecimosDelIntervaloTrasSoltar()
    {
        Disparar();
        // A shot 0.8 s after release is refused; one at 0.92 s is allowed.
        Motor.Avanzar(0.8f);
        Disparar();
        Assert.Null(Proyectil);
        Motor.Avanzar(0.12f);
        Disparar();
        Assert.NotNull(Proyectil);
    }

    [Fact]
    public void ElProyectilAtraviesaLoQueNoTieneVidaYDesapareceAlAcabarSuTiempo()
    {
        // The wall has a box but no health component, and the projectile passes through it.
        var pared = new GameObject("Pared");
        pared.transform.position = new Vector2(-2, 0);
        pared.AddComponent<BoxCollider2D>();
        jugador.OnMover(Entrada(Started));
        jugador.OnMover(Entrada(Performed, -1, 0));
        // With no step between these calls, the player only turns left and does not move.
        jugador.OnMover(Entrada(Canceled));
        Disparar();
        Motor.Avanzar(0.4f);
        // After 0.4 s at 10 units a second, the shot is near x = -4, past the wall at -2. At 0.46
        // s its 0.45 s lifetime is over.
        Assert.True(Proyectil.transform.position.x < -3);
        Motor.Avanzar(0.06f);
        Assert.Null(Proyectil);
    }
}
