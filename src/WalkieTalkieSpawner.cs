using UnityEngine;
using System.Collections.Generic;

public class WalkieTalkieSpawner : MonoBehaviour
{
    public GameObject walkieTalkiePrefab;
    public float spawnInterval = 2f;


    private Camera mainCamera;

    public List<GameObject> Rifles;
    void Start()
    {
        // The first radio spawns immediately, then every spawnInterval. The interval is read only
        // once.
        mainCamera = Camera.main;
        // Instanciar el walkie talkie
        InvokeRepeating(nameof(SpawnWalkieTalkie), 0, spawnInterval);
    }

    void SpawnWalkieTalkie()
    {
        // Calcular la posición en el borde superior en pantalla
        Vector3 topLeft = mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        Vector3 topRight = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        float randomX = Random.Range(topLeft.x, topRight.x); // Rango horizontal en pantalla
        // Three units above the top edge, so radios fall in from off screen. X spans the screen
        // width.
        float spawnY = topLeft.y + 3f; // Un poco arriba del borde superior


        Vector3 spawnPosition = new Vector3(randomX, spawnY, 0);


        // The prefab must carry a WalkieTalkie, or the next line throws.
        WalkieTalkie SpawnedWalkieTalkie = Instantiate(walkieTalkiePrefab, spawnPosition, Quaternion.identity).GetComponent<WalkieTalkie>();
        // Every radio gets this same list reference, so all of them switch on the same rifles.
        SpawnedWalkieTalkie.Rifles = Rifles;

    }
}
