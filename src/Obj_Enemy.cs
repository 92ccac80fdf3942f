using UnityEngine;

public class Obj_Enemy : MonoBehaviour
{
    public GameObject Enemy; // La otra burbuja
}
