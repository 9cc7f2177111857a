/*
 * A melee attack whose Atacar only writes a log message.
 */
using UnityEngine;

public class AtaqueGolpe : Ataque
{ 
    public override void Atacar()
    {
        Debug.Log("Golpear"); 
    }
}
