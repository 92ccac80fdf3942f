using UnityEngine;

// Marca la burbuja 1; SysVidaPersonaje la busca para elegir Escena1.
public class Burbuja1MoveSet : MonoBehaviour
{
}
