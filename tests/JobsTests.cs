/*
 * Runs the example scene under xUnit, stepping Engine.Frame in 0.1 s frames, and checks the game
 * scripts by their effects: counts of active objects, positions against the camera's screen edges,
 * bubble health state, and the lines the stubs write to the console. The engine's object lists and
 * clock are static, so the constructor clears them and routes Console into a StringWriter before
 * building the scene. Collisions are delivered with SendMessage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Each test builds the example's scene on an empty one and has run its first frame of 0.1 s.
public class JobsTests
{
    readonly Escena escena;
    readonly SysVidaPersonaje vida1, vida2;
    readonly StringWriter consola = new();

    public JobsTests()
    {
        // Without this, the objects and scheduled invokes of earlier tests would keep running and
        // be counted. xUnit runs one class's tests one after another, which this shared state
        // needs.
        Engine.Reset();
        System.Console.SetOut(consola);
        escena = new Escena();
        vida1 = escena.burbuja1.GetComponent<SysVidaPersonaje>();
        vida2 = escena.burbuja2.GetComponent<SysVidaPersonaje>();
        // This frame sends every Start with the clock already at 0.1 s.
        Correr(1);
    }

    static void Correr(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
    }

    /// <summary>
    /// The world y of a viewport height. With the camera at y 0, the result is 0 + (2 * 1920 / 1920
    /// - 1) * 5 = 5 for 1, and -5 for 0.
    /// </summary>
    static float Borde(float viewportY) => Camera.main.ViewportToWorldPoint(new Vector3(0, viewportY, 0)).y;
    static float MedioAncho => Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0)).x;
    static Triangle[] Triangulos(bool pinchos) =>
        Object.FindObjectsOfType<Triangle>().Where(t => (t.GetComponent<Rigidbody2D>() != null) == pinchos).ToArray();
    string[] Dicho(string inicio) =>
        consola.ToString().Split('\n').Where(l => l.StartsWith(inicio)).Select(l => l.Substring(inicio.Length).Trim()).ToArray();
    string[] Sonidos => Dicho("AudioSource plays ");
    static WalkieTalkie[] Radios => Object.FindObjectsOfType<WalkieTalkie>();
    static bool[] Corazones(SysVidaPersonaje vida) => vida.kokoros.Select(k => k.activeSelf).ToArray();

    [Fact]
    public void DropdownShowsBothValuesOrAsksForASelection()
    {
        escena.dropdown.OnButtonClick();
        Assert.Equal("Error: Please make a selection", escena.texto.text);
        escena.sinPlaceholder.value = 3;
        escena.conPlaceholder.value = 0;
        escena.dropdown.OnButtonClick();
        Assert.Equal("Selected values:\n3 - 0", escena.texto.text);
    }

    [Fact]
    public void HoverHoldsIsHoveringWhileThePointerIsOver()
    {
        var animator = escena.boton.GetComponent<Animator>();
        escena.boton.OnPointerEnter(new PointerEventData());
        Assert.True(animator.GetBool("isHovering"));
        escena.boton.OnPointerExit(new PointerEventData());
        Assert.False(animator.GetBool("isHovering"));
    }

    [Fact]
    public void SpikesFallInFromAboveAfterOneSecondThenEverySpawnInterval()
    {
        // This makes 10 frames, or 1.0 s, and there is no spike yet; the 11th frame, at 1.1 s,
        // brings the first.
        Correr(9);
        Assert.Empty(Triangulos(true));
        Correr(1);
        var pincho = Assert.Single(Triangulos(true));
        var caida = pincho.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-escena.pinchos.fallSpeed, caida.y);
        // The body step runs after Update and the invokes in the same frame, so a new spike has
        // already fallen one 0.1 s step. Adding that step back gives the height it was placed at.
        Assert.Equal(Borde(1) + escena.pinchos.spawnHeightOffset, pincho.transform.position.y - caida.y * 0.1f, 4);
        Assert.InRange(pincho.transform.position.x, -MedioAncho, MedioAncho);
        // The second spike comes 20 frames, or 2 s, after the first.
        Correr(19);
        Assert.Single(Triangulos(true));
        Correr(1);
        Assert.Equal(2, Triangulos(true).Length);
    }

    [Fact]
    public void SceneChangerLoadsBuildIndexZero()
    {
        escena.volver.ChangeToScene();
        Assert.Equal(new[] { "0" }, Dicho("SceneManager loads scene "));
    }

    [Fact]
    public void DamageShakesHurtsAndIgnoresEnemiesForTiempoFeedback()
    {
        var camara = escena.camara.transform.position;
        var colision = escena.burbuja1.GetComponent<CircleCollider2D>();
        vida1.GetDamage(1);
        Assert.Equal(2, vida1.Vida);
        Assert.Equal(vida1._colors[1], vida1.SprRend.color);
        Assert.Equal(new[] { true, true, false }, Corazones(vida1));
        Assert.True(vida1._anim.GetBool("Herido"));
        Assert.Equal(new[] { "Herida" }, Sonidos);
        Correr(1);
        Assert.NotEqual(camara, escena.camara.transform.position);
        // At 0.9 s after the hit the layers are still excluded; by 1.2 s they are cleared, since
        // TiempoFeedback is 1 s.
        Correr(8);
        Assert.Equal(vida1.Enemigos.value, colision.excludeLayers.value);
        Correr(3);
        Assert.Equal(0, colision.excludeLayers.value);
    }

    [Fact]
    public void HealRaisesVidaClampedToMaxVidaAndShowsItsHearts()
    {
        // 3 - 1 - 1 + 1 leaves Vida at 2, so two of the three hearts show.
        vida1.GetDamage(1);
        vida1.GetDamage(1);
        vida1.GetDamage(-1);
        Assert.Equal(new[] { true, true, false }, Corazones(vida1));
        // 2 + 5 = 7 is held at MaxVida, which is 3.
        vida1.GetDamage(-5);
        Assert.Equal(vida1.MaxVida, vida1.Vida);
        Assert.DoesNotContain(false, Corazones(vida1));
        Assert.True(vida1._anim.GetBool("Curado"));
        Assert.Equal(new[] { "Herida", "Herida", "Curar", "Curar" }, Sonidos);
    }

    [Fact]
    public void ShieldPoppedAtFullHealthLosesNoHeartAndRestoresTheRadius()
    {
        var colision = escena.burbuja2.GetComponent<CircleCollider2D>();
        vida2.Escudo.SetActive(true);
        // The test expects radius 3.13 while shielded and the collider's default of 0.5 back after
        // the pop, with no life lost even though Herida plays.
        vida2.HacerEscudo();
        Assert.Equal(3.13f, colision.radius);
        Assert.True(vida2.EnEscudo);
        vida2.HacerDamageEscudo();
        Assert.False(vida2.EnEscudo);
        Assert.False(vida2.Escudo.activeSelf);
        Assert.Equal(0.5f, colision.radius);
        Assert.Equal(3, vida2.Vida);
        Assert.DoesNotContain(false, Corazones(vida2));
        Assert.Equal(new[] { "Inflar", "Desinflar", "Herida" }, Sonidos);
    }

    [Fact]
    public void HeartsHideAfterAparecenPorTiempoAndShowAgainOnEachHit()
    {
        // With the constructor's frame this is 2.2 s, past _AparecenPorTiempo of 2. After the hit,
        // 18 frames (1.8 s) keep the hearts up and 22 frames (2.2 s) hide them.
        Correr(21);
        Assert.False(vida1.Corazones.activeSelf);
        vida1.GetDamage(1);
        Assert.True(vida1.Corazones.activeSelf);
        Correr(18);
        Assert.True(vida1.Corazones.activeSelf);
        Correr(4);
        Assert.False(vida1.Corazones.activeSelf);
    }

    [Fact]
    public void DamageOfAllItsVidaDestroysABubbleAndLoadsItsScene()
    {
        // A clone destroyed at full health must load no scene: only Escena1 and Escena2, from the
        // two killed bubbles, are expected.
        Object.Destroy(Object.Instantiate(escena.burbuja1, default, default)); // alive, as when its scene unloads
        vida1.GetDamage(3);
        vida2.GetDamage(9);
        Correr(1);
        Assert.True(escena.burbuja1 == null);
        Assert.False(escena.burbuja2);
        Assert.Equal(new[] { "Escena1", "Escena2" }, Dicho("SceneManager loads scene "));
    }

    [Fact]
    public void BubblesBumpingMakeParticlesAtTheMidpoint()
    {
        escena.burbuja1.SendMessage("OnCollisionEnter2D", new Collision2D(escena.camara));
        Assert.Empty(Sonidos);
        escena.burbuja2.transform.position = new Vector3(3, 2, 0);
        // The bubbles sit at (-1, 0) and (3, 2), so the particle is expected at their midpoint,
        // (1, 1, 0).
        escena.burbuja1.SendMessage("OnCollisionEnter2D", new Collision2D(escena.burbuja2));
        var particula = Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Part_BurbujaChoque(Clone)");
        Assert.Equal(new Vector3(1, 1, 0), particula.position);
        Assert.Equal(new[] { "ChoqueEscudo" }, Sonidos);
    }

    [Fact]
    public void ATriangleMoreThanOneUnitBelowTheScreenIsDestroyed()
    {
        // With the camera at y 0 the bottom edge is at -5: a triangle at -5.9 stays, and one at
        // -6.1 is destroyed.
        var triangulo = Object.Instantiate(escena.triangulos.trianglePrefab, new Vector3(0, Borde(0) - 0.9f, 0), Quaternion.identity);
        Correr(2);
        Assert.True(triangulo);
        triangulo.transform.position = new Vector3(0, Borde(0) - 1.1f, 0);
        Correr(1);
        Assert.False(triangulo);
    }

    [Fact]
    public void TrianglePathStopsAtEightThenTheMeteoritesComeOn()
    {
        var ultimo = Assert.Single(Triangulos(false));
        // The scene starts with one path triangle, one spacing above the top edge and turned -90
        // degrees.
        Assert.Equal(new Vector3(escena.triangulos.posicionTriangulo, Borde(1) + escena.triangulos.triangleSpacing, 0.039272f), ultimo.transform.position);
        Assert.Equal(-90, ultimo.transform.rotation.eulerAngles.z);
        var vistos = new HashSet<Triangle> { ultimo };
        // The camera climbs 0.2 units a frame, for at most 300 frames, until the first meteorite
        // comes on.
        for (int i = 0; i < 300 && !escena.meteoritos[0].activeSelf; i++)
        {
            escena.camara.transform.position += new Vector3(0, 0.2f, 0);
            Correr(1);
            // HashSet.Add returns true only for a triangle not seen before, so this picks each new
            // one once.
            foreach (var nuevo in Triangulos(false).Where(vistos.Add))
            {
                Assert.Equal(Borde(1), nuevo.transform.position.y);
                Assert.True(nuevo.transform.position.y > ultimo.transform.position.y + escena.triangulos.triangleSpacing);
                ultimo = nuevo;
            }
        }
        Assert.Equal(8, vistos.Count);
        Assert.False(ultimo);
        Assert.All(escena.meteoritos, m => Assert.True(m.activeSelf));
    }

    [Fact]
    public void RadiosDropAtOnceThenEverySpawnIntervalWithTheRifles()
    {
        // The first radio is made in the constructor's frame, at 5 + 3 = 8 with the camera at y 0.
        var radio = Assert.Single(Radios);
        Assert.Equal(Borde(1) + 3, radio.transform.position.y);
        Assert.InRange(radio.transform.position.x, -MedioAncho, MedioAncho);
        Assert.Same(escena.rifles, radio.Rifles);
        // After 30 frames, 3 s, which equals spawnInterval, the second radio comes.
        Correr(29);
        Assert.Single(Radios);
        Correr(1);
        Assert.Equal(2, Radios.Length);
    }

    [Fact]
    public void ARadioFallsAndWhenCaughtArmsARifleAgainstTheCatchersEnemy()
    {
        var radio = Radios[0];
        float y = radio.transform.position.y;
        Correr(1);
        // The radio prefab has no Rigidbody2D, so this fall of fallSpeed * 0.1 per frame comes
        // from the radio's own script.
        Assert.Equal(y - radio.fallSpeed * 0.1f, radio.transform.position.y, 4);
        // The contact with the camera is ignored; the one with Burbuja1 arms a rifle aimed at
        // Burbuja2, its enemy.
        radio.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(escena.camara));
        radio.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(escena.burbuja1));
        Correr(1);
        Assert.False(radio);
        Assert.Equal(new[] { "Radio" }, Sonidos);
        Assert.Same(escena.burbuja2, Assert.Single(escena.rifles, r => r.activeSelf).GetComponent<CañonMirando>().Objetivo);

        // Placed one unit below the bottom edge, at -6; it is expected to last one frame and be
        // gone after the next.
        var otro = Object.Instantiate(escena.radios.walkieTalkiePrefab, new Vector3(0, Borde(0) - 1, 0), Quaternion.identity);
        Correr(1);
        Assert.True(otro);
        Correr(1);
        Assert.False(otro);
    }
}
