using UnityEngine;

public class CameraCine : MonoBehaviour
{
    float _fuerza;
    float _tiempo;
    Vector3 _desvio;

    // Sacude la cámara tiempo segundos; con intensidad 1 se aparta hasta una décima de unidad.
    public void IniciarTemblor(float intensidad, float tiempo)
    {
        _fuerza = intensidad * 0.1f;
        _tiempo = tiempo;
    }

    void Update()
    {
        // Quitar el desvío del frame anterior, así la cámara vuelve a donde estaba
        transform.position -= _desvio;
        _desvio = new Vector3(0, 0, 0);
        if (_tiempo > 0)
        {
            _tiempo -= Time.deltaTime;
            _desvio = new Vector3(Random.Range(-_fuerza, _fuerza), Random.Range(-_fuerza, _fuerza), 0);
            transform.position += _desvio;
        }
    }
}
