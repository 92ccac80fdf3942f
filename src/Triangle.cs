using UnityEngine;

public class Triangle : MonoBehaviour
{

    private Camera mainCamera;

    void Start()
    {
        mainCamera = Camera.main; // Obtener referencia a la cámara
    }

    void Update()
    {

        // Viewport y 0 is the bottom edge, so the triangle is destroyed once it is more than one
        // unit below the screen.
        float bottomEdge = mainCamera.ViewportToWorldPoint(new Vector3(0, 0, 0)).y;

        // Destruir el triángulo si está debajo del borde inferior
        if (transform.position.y < bottomEdge - 1)
        {
            Destroy(gameObject);
        }
    }
}
