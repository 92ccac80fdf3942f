/*
 * Tracks a bubble's health and shows it through its sprite colour and a row of heart objects,
 * handling hits, heals and a shield. GetDamage handles all three cases. Non-negative amounts below
 * Vida hurt, amounts at or above Vida destroy the object, and negative amounts heal. Every
 * GetDamage call restarts a timer that Update uses to hide the heart HUD. Hurting also opens a
 * window, timed the same way, in which the collider ignores the Enemigos layers. Reaching zero
 * health destroys the object, and OnDestroy then loads a scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SysVidaPersonaje : MonoBehaviour
{
    [Header("General")]
    public int MaxVida;
    public int Vida;
    [Header("Feedback")]
    public float TiempoFeedback;
    float _timefeed;
    bool BajoAtaque;
    public LayerMask Enemigos;
    public CameraCine _CameraCinema;
    public GameObject _Part_BurbujaChoque;
    public AudioClip _SoundShieldChoque;

    public AudioClip _Herida;
    public AudioClip _Curar;
    public AudioClip _Desinflar;
    public AudioClip _Inflar;

    [Header("Escudo")]
    public bool EnEscudo;
    public GameObject Escudo;
    /// <summary>
    /// HacerEscudo saves the collider radius here so HacerDamageEscudo can restore it, so
    /// HacerDamageEscudo relies on HacerEscudo having run first.
    /// </summary>
    float rEscudo;


    public SpriteRenderer SprRend;
    public List<Color> _colors;
    public Animator _anim;
    [Header("HudCorazones")]
    public GameObject Corazones;

    public List<GameObject> kokoros;

    public float _AparecenPorTiempo;
    float _tiempoGuardado;
    bool ApareceHUD;
    [Header("Scenas")]
    public string Escena1;
    public string Escena2;

    // Start is called before the first frame update
    void Start()
    {
        _timefeed= TiempoFeedback;        
        ApareceHUD = true;
        _tiempoGuardado= _AparecenPorTiempo;
    }
    // Update is called once per frame
    void Update()
    {
        if(ApareceHUD)
        {
            _tiempoGuardado -= Time.deltaTime;
            if(_tiempoGuardado<=0)
            {
                ApareceHUD = false;
                _tiempoGuardado= _AparecenPorTiempo;
                Corazones.SetActive(false);
            }
        }
        
        if(BajoAtaque)
        {
            _timefeed -= Time.deltaTime;
            if (_timefeed <= 0)
            {
                _timefeed = TiempoFeedback;
                BajoAtaque = false;
                // Clearing the exclusion mask lets enemy contacts hit the collider again.
                gameObject.GetComponent<CircleCollider2D>().excludeLayers=0;
            }
        }
    }

    public void EstadoBurbuja()
    {
        // The colour index is Vida-1, so with 3 colours Vida 2 uses _colors[1]. Zero health, or
        // health above the list size, keeps the current colour.
        if (Vida <= _colors.Count && Vida != 0)
        {
            SprRend.color = _colors[Vida-1];
        }

    }
    public void HacerEscudo()
    {
        
        rEscudo = gameObject.GetComponent<CircleCollider2D>().radius;
        ReproducirSonido.Instance.HacerSonido(_Inflar);
        gameObject.GetComponent<CircleCollider2D>().radius = 3.13f;
        EnEscudo = true;
    }
    public void HacerDamageEscudo()
    {
        ReproducirSonido.Instance.HacerSonido(_Desinflar);
        EnEscudo = false;
        Escudo.SetActive(false);
        // A zero hit runs the hurt path without losing a heart: it shows the HUD, shakes the
        // camera, fires the Herido trigger and opens the invulnerability window.
        GetDamage(0);
        gameObject.GetComponent<CircleCollider2D>().radius = rEscudo;
        
    }
    public void GetDamage(int Damage)
    {
        Corazones.SetActive(true);
        _tiempoGuardado = _AparecenPorTiempo;
        ApareceHUD = true;
        // Zero counts as a hit here while Vida is positive. A hit equal to Vida falls through to
        // the branch below and kills.
        if (((Damage < Vida) && (Damage >= 0)))
        {
            _CameraCinema.IniciarTemblor(5, 2);
            
            if (_anim)
            {
                _anim.SetTrigger("Herido");
            }
            Vida -= Damage;
            BajoAtaque = true;
            // Ignores the Enemigos layers until Update ends the TiempoFeedback window.
            GetComponent<CircleCollider2D>().excludeLayers = Enemigos;
            EstadoBurbuja();

            // Vida is already reduced, so it is the index of the heart just lost: 3 health taking
            // 1 hides kokoros[2]. A zero hit loses no heart and hides none.
            if (Damage > 0) kokoros[Vida].SetActive(false);
            ReproducirSonido.Instance.HacerSonido(_Herida);

        }
        else if( Damage >= Vida)
        {
            Vida = 0;
            // Vida is zeroed before Destroy so OnDestroy sees a dead bubble.
            Destroy(gameObject);
            
        }
        if(Damage < 0 )
        {
            ////////Llama al Anim Curado

            ReproducirSonido.Instance.HacerSonido(_Curar);
            if (_anim)
            {
                _anim.SetTrigger("Curado");
                Debug.Log("Curado");
            }
            Vida -= Damage;
            // Heals clamp at MaxVida: Vida 2 healed by -3 with MaxVida 3 becomes 3, and hearts 0
            // to 2 are shown again.
            if (Vida >= MaxVida)
            {
                Vida = MaxVida;
            }
            EstadoBurbuja();
            for(int i =0 ; i < Vida;i ++)
            {
                kokoros[i].SetActive(true);

            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag=="Player")
        {
            // Particles spawn midway between the two bodies, so positions (0,0) and (2,4) give
            // (1,2).
            Vector3 midle = (transform.position + collision.transform.position) / 2;
            Instantiate(_Part_BurbujaChoque, midle, Quaternion.identity);
            ReproducirSonido.Instance.HacerSonido(_SoundShieldChoque);
            
        }
    }

    private void OnDestroy()
    {
        // Only a dead bubble loads a scene, chosen by the move-set component it carries; with
        // neither, none loads.
        if (Vida > 0) return;
        if(GetComponent<Burbuja1MoveSet>())
        {
            SceneManager.LoadScene(Escena1);

        }
        else if(GetComponent<Burbuja2MoveSet>())
        {
            SceneManager.LoadScene(Escena2);
        }
    }


}
