using System.Collections.Generic;
using UnityEngine;

public class TriangleSpawner : MonoBehaviour
{
    public GameObject trianglePrefab;  // Prefab del triángulo
    public float triangleSpacing = 1f; // Espaciado entre triángulos
    /// <summary>
    /// Starts at 3 and stops growing past maxTriangles. With max 10 that is the initial triangle
    /// plus seven more, eight in all.
    /// </summary>
    private int triangleCount = 3; // Contador de triángulos
    public int maxTriangles = 10;  // Máximo número de triángulos
    private GameObject lastTriangle;   // Último triángulo generado

    public float posicionTriangulo = -0.68f; //X del triángulo

    private Camera mainCamera;         // Referencia a la cámara
    public float
                distanceToActivateMeteorites = 1f;
    public List<GameObject> meteoritosPrefabs;

    void Start()
    {
        mainCamera = Camera.main; // Obtener referencia a la cámara
        GenerateInitialTriangle();
    }

    void Update()
    {

        // A new triangle is due once the top edge is more than triangleSpacing above the last one.
        float screenTopEdge = mainCamera.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;

        // Revisar si el final de la cámara ha pasado el último triángulo
        if (lastTriangle != null && screenTopEdge > lastTriangle.transform.position.y + triangleSpacing)
        {

            GenerateTriangle();
        }

        // Destroyed objects compare equal to null, so the meteorites switch on once the last
        // triangle is destroyed. This then repeats every frame.
        if (lastTriangle == null)
        {
            ActivateMeteoritos();
        }
    }

    void GenerateInitialTriangle()
    {
        // Posicionar el triángulo al borde superior de la cámara
        float spawnY = mainCamera.ViewportToWorldPoint(new Vector3(0, 1, 0)).y + triangleSpacing;
        // Starts one spacing above the visible top, rotated -90 degrees about Z. Later triangles
        // copy this rotation, x and z.
        Vector3 spawnPosition = new Vector3(posicionTriangulo, spawnY, 0.039272f);

        lastTriangle = Instantiate(trianglePrefab, spawnPosition, Quaternion.identity);
        lastTriangle.transform.Rotate(0, 0, -90);

        triangleCount++;
    }

    void GenerateTriangle()
    {
        // Once over the limit no triangle is made, so lastTriangle stops changing.
        if (triangleCount > maxTriangles)
        {
            Debug.Log("Límite de triángulos alcanzado.");
            return;
        }

        Debug.Log($"No. de triángulo: {triangleCount}");

        Vector3 lastPosition = lastTriangle.transform.position;
        Quaternion lastRotation = lastTriangle.transform.rotation;

        // Calcular la posición inicial en el borde superior de la cámara
        float spawnY = mainCamera.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;
        Vector3 spawnPosition = new Vector3(lastPosition.x, spawnY, lastPosition.z);

        lastTriangle = Instantiate(trianglePrefab, spawnPosition, lastRotation);
        triangleCount++;
    }

    void ActivateMeteoritos()
    {
        // These are existing objects switched on, not instantiated.
        if (meteoritosPrefabs.Count > 0)
        {
            foreach (var meteorito in meteoritosPrefabs)
            {
                meteorito.SetActive(true);
            }
        }
    }
}
