/// <summary>
/// Golpe de la rata
/// </summary>
public class AtaqueMelee : AtaqueGolpe
{
}
