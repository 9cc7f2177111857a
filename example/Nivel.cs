/*
 * Builds the whole level in code on every scene load. Registrar subscribes Construir to
 * SceneManager.sceneLoaded, so it has to run before LoadScene. Construir first sets which layers
 * ignore each other, then creates the UI, event, restart and music objects, the player with its
 * movement, shot, punch and health components, and four enemies. It wires them together with
 * UnityEvent listeners and fills private serialized fields by name through Motor.Asignar. The
 * helpers give every body a Rigidbody2D and a box, create attack types and build inactive
 * projectile prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Construye el nivel que guardaría la escena, cada vez que se carga
/// </summary>
public static class Nivel
{
    /// <summary>
    /// These layer numbers are given to objects and to IgnoreLayerCollision. Player attacks and
    /// enemy attacks sit on separate layers so each side's hits can be filtered.
    /// </summary>
    public const int CapaJugador = 6, CapaAtaqueJugador = 7, CapaEnemigo = 8, CapaAtaqueEnemigo = 9;

    /// <summary>
    /// Removing before adding leaves a single subscription, so calling Registrar again, as each
    /// test constructor does, does not make one load build the level twice.
    /// </summary>
    public static void Registrar()
    {
        SceneManager.sceneLoaded -= Construir;
        SceneManager.sceneLoaded += Construir;
    }

    static void Construir(Scene escena, LoadSceneMode modo)
    {
        // Cada ataque pasa por su propio bando
        Physics2D.IgnoreLayerCollision(CapaJugador, CapaAtaqueJugador);
        // Same-layer pairs are ignored, so projectiles of one side do not trigger each other.
        // Enemy attacks are not ignored against the player layer, which is how turret shots reach
        // the player.
        Physics2D.IgnoreLayerCollision(CapaAtaqueJugador, CapaAtaqueJugador);
        Physics2D.IgnoreLayerCollision(CapaEnemigo, CapaAtaqueEnemigo);
        Physics2D.IgnoreLayerCollision(CapaAtaqueEnemigo, CapaAtaqueEnemigo);

        // Other code finds the icons by the names Vida0 to Vida2, and the tests read a hidden icon
        // as inactive.
        var ui = new GameObject("UI").AddComponent<UIManager>();
        var iconos = new List<GameObject>();
        for (int i = 0; i < 3; i++)
            iconos.Add(new GameObject("Vida" + i));
        Motor.Asignar(ui, "vidas", iconos);
        var eventos = new GameObject("Eventos").AddComponent<GeneralEventHolder>();
        // Hits reach the UI two ways: onPerdidaDeVida goes through this jugadorGolpeado event, and
        // onMuerte calls quitarVida directly further down.
        eventos.jugadorGolpeado.AddListener(ui.quitarVida);
        var reinicio = new GameObject("Reinicio").AddComponent<ReinicioNivel>();
        var musica = new GameObject("Musica");
        musica.AddComponent<AudioSource>();
        var ambiental = musica.AddComponent<MusicaAmbiental>();
        ambiental.Musica1 = new AudioClip("Inicio");
        ambiental.Musica2 = new AudioClip("Puente");
        ambiental.MusicaBoss = new AudioClip("Jefe");

        // The player spawns at the origin. The Rata and Minio lie inside the 3 by 3 Giro box
        // around it, while the Cangrejo and Mosca do not.
        var jugador = Cuerpo("Jugador", 0, 0, CapaJugador);
        jugador.AddComponent<CambioEstado>();
        var movimiento = jugador.AddComponent<MovimientoJugador>();
        Motor.Asignar(movimiento, "VelocidadMovimiento", 5f);
        var disparo = jugador.AddComponent<AtaqueDisparoJugador>();
        disparo.TipoAtaque = Tipo(1, false);
        // 0.45 is the lifetime in seconds; the tests see the projectile gone between 0.40 and 0.46
        // s.
        Motor.Asignar(disparo, "Proyectil", Proyectil("Proyectil", CapaAtaqueJugador, "Disparo", 0.45f));
        var golpe = jugador.AddComponent<AtaqueGolpeJugador>();
        golpe.TipoAtaque = Tipo(1, false);
        // Giro is the punch's hit area. As a child it follows the player, and on the player-attack
        // layer it ignores the player's own box.
        var giro = new GameObject("Giro") { layer = CapaAtaqueJugador };
        giro.transform.SetParent(jugador.transform);
        giro.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
        Motor.Asignar(giro.AddComponent<Giro>(), "Ataque", golpe);
        var controlGiro = jugador.AddComponent<GiroControlador>();
        Motor.Asignar(controlGiro, "Giro", giro.GetComponent<Giro>());
        var control = jugador.AddComponent<Jugador>();
        control.movimiento = movimiento;
        control.ataqueDisparo = disparo;
        control.ataqueGolpe = golpe;
        var vida = jugador.AddComponent<VidaJugador>();
        vida.puntosDeVida = 3;
        // The shot copies the facing that movement reports, so projectiles leave in the last
        // direction faced.
        movimiento.VistaDerecha.AddListener(() => disparo.AsignarDireccionDerecha(true));
        movimiento.VistaIzquierda.AddListener(() => disparo.AsignarDireccionDerecha(false));
        golpe.IniciarAtaque.AddListener(controlGiro.MostraGiro);
        golpe.FinalizarAtaque.AddListener(controlGiro.OcultarGiro);
        vida.onPerdidaDeVida.AddListener(eventos.jugadorGolpeado.Invoke);
        vida.onMuerte.AddListener(ui.quitarVida);
        // The tests see the level rebuilt about three seconds after death, with a new player at
        // full health.
        vida.onMuerte.AddListener(reinicio.AbrirNivel);

        var cangrejo = Cuerpo("Cangrejo", 4, 0, CapaEnemigo).AddComponent<VidaCangrejo>();
        cangrejo.puntosDeVida = 3;
        cangrejo.onMuerte.AddListener(() => Debug.Log("Muere el cangrejo"));

        var mosca = Cuerpo("Mosca", -6, 0, CapaEnemigo);
        var muerteMosca = mosca.AddComponent<MuerteMosca>();
        // According to the tests, on death the patrol, turret and box are removed, the animator's
        // dead flag is set and the object is gone three seconds later.
        Motor.Asignar(muerteMosca, "mosca", mosca);
        Motor.Asignar(muerteMosca, "randomPatrol", mosca.AddComponent<RandomPatrol>());
        var torreta = mosca.AddComponent<Torreta>();
        torreta.TipoAtaque = Tipo(1, true);
        // This projectile lives 2 seconds and sits on the enemy-attack layer, which does not
        // ignore the player.
        Motor.Asignar(torreta, "Proyectil", Proyectil("ProyectilMosca", CapaAtaqueEnemigo, "DisparoMosca", 2));
        Motor.Asignar(muerteMosca, "torreta", torreta);
        Motor.Asignar(muerteMosca, "boxCollider2D", mosca.GetComponent<BoxCollider2D>());
        Motor.Asignar(muerteMosca, "animator", mosca.AddComponent<Animator>());
        Enemigo(mosca).onMuerte.AddListener(muerteMosca.muerte);

        var rata = Cuerpo("Rata", -0.5f, -1.2f, CapaEnemigo);
        rata.AddComponent<BasicChase>();
        rata.AddComponent<AtaqueMelee>();
        var muerteRata = rata.AddComponent<MuerteRata>();
        Motor.Asignar(muerteRata, "rata", rata);
        Motor.Asignar(muerteRata, "animator", rata.AddComponent<Animator>());
        Enemigo(rata).onMuerte.AddListener(muerteRata.muerte);

        var minio = Cuerpo("Minio", 0.5f, 1.2f, CapaEnemigo);
        var vidaMinio = Enemigo(minio);
        // The lambda captures minio, so that object is the one destroyed.
        vidaMinio.onMuerte.AddListener(() => vidaMinio.DestruirMinio(minio));
    }

    /// <summary>
    /// Every body gets a Rigidbody2D, whose velocity moves it, and a default-sized BoxCollider2D
    /// that contacts are tested against.
    /// </summary>
    static GameObject Cuerpo(string nombre, float x, float y, int capa)
    {
        var cuerpo = new GameObject(nombre) { layer = capa };
        cuerpo.transform.position = new Vector2(x, y);
        cuerpo.AddComponent<Rigidbody2D>();
        cuerpo.AddComponent<BoxCollider2D>();
        return cuerpo;
    }

    /// <summary>
    /// The Mosca, Rata and Minio share this 2-point health; the tests kill each with a loss of 2.
    /// </summary>
    static VidaMinium Enemigo(GameObject enemigo)
    {
        var vida = enemigo.AddComponent<VidaMinium>();
        vida.puntosDeVida = 2;
        return vida;
    }

    /// <summary>
    /// Each call makes a separate in-code instance instead of loading an asset.
    /// </summary>
    static TipoAtaque Tipo(int daño, bool multiAtaque)
    {
        var tipo = ScriptableObject.CreateInstance<TipoAtaque>();
        tipo.Daño = daño;
        tipo.MultiAtaque = multiAtaque;
        return tipo;
    }

    // Un prefab queda inactivo; solo sus copias juegan
    static GameObject Proyectil(string nombre, int capa, string sonido, float duracion)
    {
        var proyectil = Cuerpo(nombre, 0, 0, capa);
        proyectil.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var movimiento = proyectil.AddComponent<Movimiento>();
        // At 10 units a second a shot covers 1 unit in 0.1 s, as the tests check.
        Motor.Asignar(movimiento, "VelocidadMovimiento", 10f);
        proyectil.AddComponent<AudioSource>();
        var componente = proyectil.AddComponent<Proyectil>();
        componente.clip = new AudioClip(sonido);
        Motor.Asignar(componente, "Movimiento", movimiento);
        Motor.Asignar(componente, "DuracionProyectil", duracion);
        // Being inactive keeps it out of GameObject.Find and the engine loop, so only its copies
        // move and collide.
        proyectil.SetActive(false);
        return proyectil;
    }
}
