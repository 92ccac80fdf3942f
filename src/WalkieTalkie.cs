using UnityEngine;
using System.Collections.Generic;

public class WalkieTalkie : MonoBehaviour
{
    public float fallSpeed = 1.5f; // Velocidad de caída
    private float destroyOffset = 1.25f; // Distancia para destruir el objeto al salir de la pantalla

    private Camera mainCamera;

    /// <summary>
    /// WalkieTalkieSpawner overwrites this with its own list, shared by every radio it spawns.
    /// </summary>
    public List<GameObject> Rifles;

    public AudioClip _Sound;
    
    void Start()
    {
        mainCamera = Camera.main; // Obtener la cámara principal
    }

    void Update()
    {
        // Mover el objeto hacia abajo
        transform.Translate(Vector3.down * fallSpeed * Time.deltaTime);

        // Destruir si el objeto sale de la pantalla
        Vector3 bottomLeft = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        // Destroyed once 1.25 units below the bottom edge.
        if (transform.position.y < bottomLeft.y - destroyOffset)
        {
            Destroy(gameObject);
        }
    }

   public void ActivarRifle(GameObject JugadorObjetivo)
    {
        // The integer Range excludes its maximum, so any index is valid. Rifles must not be empty.
        int RifleAleatorio = Random.Range(0, Rifles.Count);
        Rifles[RifleAleatorio].SetActive(true);
        // The rifle aims at the Enemy of the player who caught the radio, not at that player.
        Rifles[RifleAleatorio].GetComponent<CañonMirando>().Objetivo = JugadorObjetivo;
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Sound and rifle run before Destroy, which takes effect only after this frame.
            ReproducirSonido.Instance.HacerSonido(_Sound);
            ActivarRifle(collision.gameObject.GetComponent<Obj_Enemy>().Enemy);

            Destroy(gameObject);
        }
    }
}
