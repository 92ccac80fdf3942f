// Plays the engine's part: runs the scene while the camera rises, firing input, physics and the rest.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Each frame covers 0.2 s.
const float paso = 0.2f;
// A fixed seed, so the random positions and shakes repeat from run to run.
Random.InitState(7);
var escena = new Escena();
var vida1 = escena.burbuja1.GetComponent<SysVidaPersonaje>();
var vida2 = escena.burbuja2.GetComponent<SysVidaPersonaje>();
int frames = 0;

void Correr(int pasos)
{
    for (int i = 0; i < pasos; i++)
    {
        // The camera climbs 2 * 0.2 = 0.4 units per frame, before the step, so this frame's
        // scripts see the new screen edges.
        escena.camara.transform.position += new Vector3(0, 2 * paso, 0);
        Engine.Frame(paso);
        // Logs every fifth frame, which is once per simulated second.
        if (++frames % 5 != 0) continue;
        // In this scene only spikes carry a Rigidbody2D, so the triangle count is the Triangle
        // count minus this one. Inactive objects are not counted.
        int pinchos = Object.FindObjectsOfType<Rigidbody2D>().Length;
        Debug.Log($"t={frames * paso:F0}s camara {escena.camara.transform.position}: triangulos {Object.FindObjectsOfType<Triangle>().Length - pinchos}, " +
            $"pinchos {pinchos}, radios {Object.FindObjectsOfType<WalkieTalkie>().Length}");
    }
}

// Reports 0 hearts while the heart bar is hidden.
void Vida(string suceso, SysVidaPersonaje v) => Debug.Log($"-- {suceso}: {v.gameObject.name} Vida {v.Vida}, " +
    $"corazones {(v.Corazones.activeSelf ? v.kokoros.Count(k => k.activeSelf) : 0)}, radio {v.GetComponent<CircleCollider2D>().radius}");

Correr(1);
var animador = escena.boton.GetComponent<Animator>();
escena.boton.OnPointerEnter(new PointerEventData());
bool encima = animador.GetBool("isHovering");
escena.boton.OnPointerExit(new PointerEventData());
Debug.Log($"-- el puntero entra y sale del boton: isHovering {encima}, luego {animador.GetBool("isHovering")}");
escena.dropdown.OnButtonClick();
Debug.Log($"-- clic sin eleccion: {escena.texto.text}");
escena.sinPlaceholder.value = 1;
escena.conPlaceholder.value = 2;
escena.dropdown.OnButtonClick();
Debug.Log($"-- clic: {escena.texto.text}");

Correr(12);
Vida("el HUD se oculta", vida1);
vida1.GetDamage(1);
Vida("dano 1", vida1);
Correr(12);
Vida("2 s despues", vida1);
vida1.GetDamage(-5);
Vida("cura 5", vida1);
vida2.Escudo.SetActive(true);
vida2.HacerEscudo();
Vida("escudo", vida2);
vida2.HacerDamageEscudo();
Vida("escudo reventado", vida2);

// The stub engine raises no contacts, so collisions are sent by hand with SendMessage.
Object.FindObjectsOfType<WalkieTalkie>()[0].gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(escena.burbuja1));
Correr(1);
var rifle = escena.rifles.First(r => r.activeSelf);
Debug.Log($"-- un radio toca a Burbuja1: {rifle.name} apunta a {rifle.GetComponent<CañonMirando>().Objetivo.name}");
escena.burbuja1.SendMessage("OnCollisionEnter2D", new Collision2D(escena.burbuja2));
var particula = Object.FindObjectsOfType<Transform>().First(x => x.gameObject.name == "Part_BurbujaChoque(Clone)");
Debug.Log($"-- las burbujas chocan: particula en {particula.position}");

while (!escena.meteoritos.All(m => m.activeSelf)) Correr(5);
Debug.Log($"-- el ultimo triangulo se fue: meteoritos encendidos {escena.meteoritos.Count}");
vida2.GetDamage(5);
// Destroy takes effect only at the end of a frame, so one frame passes before the check.
Correr(1);
// == null is true for a destroyed object through Object's overloaded operator.
Debug.Log($"-- dano 5: Burbuja2 destruida {escena.burbuja2 == null}, escena {SceneManager.GetActiveScene().name}");
escena.volver.ChangeToScene();
Debug.Log($"-- clic en volver: escena {SceneManager.GetActiveScene().buildIndex}");
