/*
 * Spawns the prefab at a random x across the main camera's view, just above its top edge, and
 * starts it falling at fallSpeed when it has a Rigidbody2D.
 */
using UnityEngine;

public class PinchosSpawner : MonoBehaviour
{
    public GameObject pinchosPrefab;
    public float spawnInterval = 2f;
    public float spawnHeightOffset = 2f;
    public float fallSpeed = 2f;
    private Camera mainCamera;

    void Start()
    {
        mainCamera = Camera.main;

        // spawnInterval is read only here, so later changes do not alter the repeat rate.
        InvokeRepeating(nameof(SpawnPinchos), 1f, spawnInterval);
    }

    void SpawnPinchos()
    {
        Vector3 bottomLeft = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        // Calcular los límites en el mundo de la cámara
        float randomX = Random.Range(bottomLeft.x, topRight.x);
        // For example, a top edge at y=5 with offset 2 spawns at y=7, out of view.
        float spawnY = topRight.y + spawnHeightOffset;


        Vector3 spawnPosition = new Vector3(randomX, spawnY, 0);
        // Instantiate the pinchos prefab at the calculated position
        var body = Instantiate(pinchosPrefab, spawnPosition, Quaternion.identity).GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.velocity = new Vector2(0, -fallSpeed);
        }
    }

}
