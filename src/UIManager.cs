/*
 * quitarVida hides the next life icon in list order, tracking progress with cont; once every icon
 * is hidden, further calls do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIManager : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> vidas;
    private int cont;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void quitarVida()
    {
        if(cont != vidas.Count)
        {
            vidas[cont].SetActive(false);
            cont++;
        }
    }


}
