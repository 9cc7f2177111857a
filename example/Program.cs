/*
 * Walks the level through eight printed scenarios: moving, shooting, punching, enemy deaths, the
 * turret killing the player and the restart, the fly dying mid-attack, and the music zones. After
 * each one it prints positions, states, health and the enemies' remaining components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

// La parte del motor: carga el nivel, envía la entrada como el componente PlayerInput y corre el reloj
Nivel.Registrar();
SceneManager.LoadScene("Nivel");
// One step runs Awake and Start for everything Construir built.
Motor.Avanzar(Motor.Paso);

Console.WriteLine("1. Carga el nivel");
var jugador = GameObject.Find("Jugador").GetComponent<Jugador>();
GameObject.Find("Musica").GetComponent<MusicaAmbiental>().ReproducirMusica1();
Informe();

Console.WriteLine("2. Mover");
jugador.movimiento.VistaIzquierda.AddListener(() => Console.WriteLine("   mira a la izquierda"));
jugador.movimiento.VistaDerecha.AddListener(() => Console.WriteLine("   mira a la derecha"));
jugador.OnMover(Entrada(InputActionPhase.Started));
// The tests show this diagonal input normalized to 5/√2 on each axis.
jugador.OnMover(Entrada(InputActionPhase.Performed, -1, 1));
Motor.Avanzar(0.1f);
Informe();
jugador.OnMover(Entrada(InputActionPhase.Performed, 1, 0));
Motor.Avanzar(0.1f);
Informe();
jugador.OnMover(Entrada(InputActionPhase.Canceled));
Motor.Avanzar(0.1f);
Informe();

Console.WriteLine("3. Disparar");
Disparar();
Motor.Avanzar(0.2f);
Informe();
Motor.Avanzar(0.4f);
Informe();
Console.WriteLine("   otra vez, 0,6 s después de soltar");
Disparar();
Motor.Avanzar(0.1f);
Informe();
Console.WriteLine("   otra vez, 1 s después de soltar");
Motor.Avanzar(0.3f);
Disparar();
Motor.Avanzar(0.6f);
Informe();

Console.WriteLine("4. Golpear, y disparar durante el golpe");
Motor.Avanzar(1f);
jugador.OnGolpear(Entrada(InputActionPhase.Started));
// The tests show that a shot during a punch creates no projectile.
Disparar();
Motor.Avanzar(0.1f);
Informe();
jugador.OnGolpear(Entrada(InputActionPhase.Canceled));
Informe();

Console.WriteLine("5. Muertes: un disparo al cangrejo, un golpe a la rata y al minio");
Disparar();
Motor.Avanzar(0.6f);
jugador.OnGolpear(Entrada(InputActionPhase.Started));
Motor.Avanzar(0.1f);
jugador.OnGolpear(Entrada(InputActionPhase.Canceled));
Informe();
Motor.Avanzar(3f);
Console.WriteLine("   3 s después");
Informe();

Console.WriteLine("6. La torreta de la mosca dispara al jugador cada segundo");
// Three hits use up the player's three points, and the level is then rebuilt, so the later report
// shows fresh objects.
GameObject.Find("Mosca").GetComponent<Torreta>().ComenzarAtaque();
for (int i = 0; i < 3; i++)
{
    Motor.Avanzar(1f);
    Informe();
}
Motor.Avanzar(3f);
Console.WriteLine("   3 s después de morir");
Informe();

Console.WriteLine("7. La mosca muere con la torreta en marcha");
// Find now returns the Mosca of the rebuilt level.
GameObject.Find("Mosca").GetComponent<Torreta>().ComenzarAtaque();
Motor.Avanzar(0.8f);
GameObject.Find("Mosca").GetComponent<VidaMinium>().PerderVida(2);
// Zero-delay removals take effect at the end of an engine step, so one step runs before the
// report.
Motor.Avanzar(Motor.Paso);
Informe();
Motor.Avanzar(3f);
Console.WriteLine("   3 s después");
Informe();

Console.WriteLine("8. El puente y las puertas");
var musica = GameObject.Find("Musica").GetComponent<MusicaAmbiental>();
musica.ReproducirMusica2();
musica.ReproducirMusicaBoss();

// Builds the context PlayerInput would pass; ReadValue<Vector2> returns the vector.
static InputAction.CallbackContext Entrada(InputActionPhase fase, float x = 0, float y = 0) => new(fase, new Vector2(x, y));

// Solo antes del reinicio: usa el jugador del primer nivel
void Disparar()
{
    jugador.OnDisparar(Entrada(InputActionPhase.Started));
    jugador.OnDisparar(Entrada(InputActionPhase.Canceled));
}

// Looks everything up by name on each call, so it still works after the restart replaces the
// objects.
static void Informe()
{
    var jugador = GameObject.Find("Jugador");
    // The state shown is the first Estado, in declaration order, for which Checar returns true.
    var estado = Enum.GetValues<Estado>().First(jugador.GetComponent<CambioEstado>().Checar);
    // Find skips inactive objects, so hidden icons are not counted and a hidden Giro reads as
    // hidden.
    var iconos = Enumerable.Range(0, 3).Count(i => GameObject.Find("Vida" + i) != null);
    Console.WriteLine($"   escena {SceneManager.GetActiveScene().name}; jugador en {jugador.transform.position}, velocidad {jugador.GetComponent<Rigidbody2D>().linearVelocity}, " +
        $"{estado}, vida {jugador.GetComponent<VidaJugador>().puntosDeVida}, iconos {iconos}; giro {(GameObject.Find("Giro") != null ? "visible" : "oculto")}; " +
        $"proyectil {GameObject.Find("Proyectil(Clone)")?.transform.position.ToString() ?? "ninguno"}");
    foreach (var nombre in new[] { "Cangrejo", "Mosca", "Rata", "Minio" })
    {
        var enemigo = GameObject.Find(nombre);
        // For each enemy it prints health, which of the movement, attack and box components
        // remain, and the animator's dead flag when there is one.
        Console.WriteLine(enemigo == null ? $"   {nombre}: no está" :
            $"   {nombre}: vida {enemigo.GetComponent<Vida>().puntosDeVida}, " +
            $"[{string.Join(" ", new Component[] { enemigo.GetComponent<Movimiento>(), enemigo.GetComponent<Ataque>(), enemigo.GetComponent<BoxCollider2D>() }.Where(c => c != null).Select(c => c.GetType().Name))}]" +
            (enemigo.TryGetComponent(out Animator animator) ? $", muerto {animator.GetBool("dead")}" : ""));
    }
}
