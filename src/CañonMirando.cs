using UnityEngine;

public class CañonMirando : MonoBehaviour
{
    public GameObject Objetivo; // A quién apunta el rifle

    void Update()
    {
        // Girar el rifle sobre Z para que mire al objetivo
        Vector3 direccion = Objetivo.transform.position - transform.position;
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direccion.y, direccion.x) * Mathf.Rad2Deg);
    }
}
