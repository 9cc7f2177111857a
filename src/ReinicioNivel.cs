/*
 * AbrirNivel reloads the active scene by name after a three-second wait, running as a coroutine on
 * this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReinicioNivel : MonoBehaviour
{
    public void AbrirNivel()
    {
        StartCoroutine(CargarNivel());
    }

    private IEnumerator CargarNivel()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
