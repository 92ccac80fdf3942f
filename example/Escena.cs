/*
 * Builds the game's one scene in code and keeps handles to the pieces that the example and the
 * tests drive. The constructor wires everything in one pass: the camera and the sound object, two
 * bubbles that name each other as enemy, three spawners fed with prefabs, hidden meteorites and
 * rifles, and then the UI. Adding a component to a live GameObject sends Awake at once, so each
 * Awake runs during the constructor, in the order the components are added. Prefabs get no Awake
 * until they are cloned.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

// The one scene, as its scene file would hold it: the objects, their components and what the
// inspector sets on them. Clips and art are named blanks.
public class Escena
{
    public GameObject camara, burbuja1, burbuja2;
    public TriangleSpawner triangulos;
    public PinchosSpawner pinchos;
    public WalkieTalkieSpawner radios;
    /// <summary>
    /// Both lists are handed to the spawners before the loop below fills them, so the spawners see
    /// the filled lists. The tests check that radios hold this very rifles list.
    /// </summary>
    public List<GameObject> meteoritos = new(), rifles = new();
    public DropdownSample dropdown;
    public TMP_Dropdown sinPlaceholder, conPlaceholder;
    public TextMeshProUGUI texto;
    public HoverEvent boton;
    public SceneChanger volver;

    public Escena()
    {
        // The stub camera's viewport maths divides by these sizes, so they are set before anything
        // asks for screen edges. With orthographic size 5, the half-height is 5 and the half-width
        // is 5 * 1080 / 1920 = 2.8125 units.
        Screen.SetResolution(1080, 1920, false);
        // Camera.main finds the camera by this tag.
        camara = new GameObject("Main Camera") { tag = "MainCamera" };
        camara.transform.position = new Vector3(0, 0, -10);
        camara.AddComponent<Camera>();
        var cine = camara.AddComponent<CameraCine>();
        var sonido = new GameObject("Sonido");
        sonido.AddComponent<AudioSource>();
        sonido.AddComponent<ReproducirSonido>();

        burbuja1 = Burbuja("Burbuja1", -1, cine);
        burbuja1.AddComponent<Burbuja1MoveSet>();
        burbuja2 = Burbuja("Burbuja2", 1, cine);
        burbuja2.AddComponent<Burbuja2MoveSet>();
        burbuja1.GetComponent<Obj_Enemy>().Enemy = burbuja2;
        burbuja2.GetComponent<Obj_Enemy>().Enemy = burbuja1;

        // A prefab stays out of the frame loop and gets no Awake; only the clones that the
        // spawners make run.
        var triangulo = Engine.Prefab("Triangulo");
        triangulo.AddComponent<Triangle>();
        triangulos = new GameObject("TriangleSpawner").AddComponent<TriangleSpawner>();
        triangulos.trianglePrefab = triangulo;
        triangulos.meteoritosPrefabs = meteoritos;

        var pincho = Engine.Prefab("Pinchos");
        // Spikes also carry Triangle; the Rigidbody2D is what the example and the tests use to
        // tell them apart from path triangles.
        pincho.AddComponent<Rigidbody2D>();
        pincho.AddComponent<Triangle>();
        pinchos = new GameObject("PinchosSpawner").AddComponent<PinchosSpawner>();
        pinchos.pinchosPrefab = pincho;

        var radio = Engine.Prefab("WalkieTalkie");
        radio.AddComponent<WalkieTalkie>()._Sound = Clip("Radio");
        radios = new GameObject("WalkieTalkieSpawner").AddComponent<WalkieTalkieSpawner>();
        radios.walkieTalkiePrefab = radio;
        // Seconds; the tests see a second radio 30 frames of 0.1 s after the first.
        radios.spawnInterval = 3;
        radios.Rifles = rifles;
        for (int i = 0; i < 2; i++)
        {
            meteoritos.Add(new GameObject("Meteorito" + i));
            meteoritos[i].SetActive(false);
            rifles.Add(new GameObject("Rifle" + i));
            // The rifles start inactive, so the frame loop gives them no Update until a caught
            // radio turns one on with its Objetivo set.
            rifles[i].AddComponent<CañonMirando>();
            rifles[i].SetActive(false);
        }

        texto = new GameObject("Texto").AddComponent<TextMeshProUGUI>();
        sinPlaceholder = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        conPlaceholder = new GameObject("Dropdown con placeholder").AddComponent<TMP_Dropdown>();
        // -1 is what makes the first click report that no selection was made.
        conPlaceholder.value = -1;
        dropdown = new GameObject("Boton Dropdown").AddComponent<DropdownSample>();
        Serializar(dropdown, "text", texto);
        Serializar(dropdown, "dropdownWithoutPlaceholder", sinPlaceholder);
        Serializar(dropdown, "dropdownWithPlaceholder", conPlaceholder);
        var hover = new GameObject("Boton");
        hover.AddComponent<Animator>();
        boton = hover.AddComponent<HoverEvent>();
        volver = new GameObject("Boton Volver").AddComponent<SceneChanger>();
    }

    // Private [SerializeField] fields are set as the engine's serializer sets them.
    static void Serializar(object objeto, string campo, object valor) =>
        objeto.GetType().GetField(campo, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objeto, valor);

    static AudioClip Clip(string nombre) => new AudioClip { name = nombre };

    static GameObject Burbuja(string nombre, float x, CameraCine cine)
    {
        var burbuja = new GameObject(nombre) { tag = "Player" };
        burbuja.transform.position = new Vector3(x, 0, 0);
        burbuja.AddComponent<CircleCollider2D>();
        burbuja.AddComponent<Obj_Enemy>();
        var vida = burbuja.AddComponent<SysVidaPersonaje>();
        // Three lives; the loop below makes one heart object per life.
        vida.MaxVida = vida.Vida = 3;
        vida.TiempoFeedback = 1;
        vida._AparecenPorTiempo = 2;
        // Layer 8 as a mask: 1 << 8 = 256. While the hurt bubble recovers, its collider excludes
        // these layers.
        vida.Enemigos = 1 << 8;
        vida._CameraCinema = cine;
        vida._Part_BurbujaChoque = Engine.Prefab("Part_BurbujaChoque");
        vida._SoundShieldChoque = Clip("ChoqueEscudo");
        vida._Herida = Clip("Herida");
        vida._Curar = Clip("Curar");
        vida._Desinflar = Clip("Desinflar");
        vida._Inflar = Clip("Inflar");
        vida.Escudo = new GameObject(nombre + " Escudo");
        vida.Escudo.SetActive(false);
        vida.SprRend = burbuja.AddComponent<SpriteRenderer>();
        // One colour per health level; at Vida 2 the tests expect the sprite to show _colors[1].
        vida._colors = new List<Color> { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(0, 0.5f, 1) };
        vida._anim = burbuja.AddComponent<Animator>();
        vida.Corazones = new GameObject(nombre + " Corazones");
        vida.kokoros = new();
        for (int i = 0; i < vida.MaxVida; i++) vida.kokoros.Add(new GameObject(nombre + " Corazon" + i));
        // The scene loaded when this bubble is destroyed: Burbuja1 loads Escena1, and Burbuja2
        // loads Escena2.
        vida.Escena1 = "Escena1";
        vida.Escena2 = "Escena2";
        return burbuja;
    }
}
