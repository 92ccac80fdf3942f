using UnityEngine;

// Marca la burbuja 2; SysVidaPersonaje la busca para elegir Escena2.
public class Burbuja2MoveSet : MonoBehaviour
{
}
