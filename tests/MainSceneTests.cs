/*
 * Drives the main scene through the Play helpers and Host frames. The tests check joke telling,
 * word throwing, difficulty steps, player controls, damage, and the end panels. Each test loads a
 * fresh scene with Play.Game, and Play.Run turns seconds into a count of frame steps. A hit is
 * made by placing a pooled letter on the player for one frame and then moving it away, so the
 * physics step sees a newly touching pair each time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
    static void Hit(MainScene scene)
    {
        // Uses the first pooled letter, activating it if needed. Parking it at height 50
        // afterwards ends the overlap, so the next Hit counts as a new entry.
        Projectile letter = scene.projectiles[0];
        letter.gameObject.SetActive(true);
        letter.transform.position = scene.player.transform.position;
        Host.Step();
        letter.transform.position = new Vector3(0, 50, 0);
        Host.Step();
    }

    // Five hits of 20, each after the immunity window: the panel stays hidden until the last.
    static void HitUntilDefeat(MainScene scene)
    {
        for (int i = 0; i < 5; i++)
        {
            // The check comes before each hit, so it proves the panel is still hidden after the
            // fourth hit; the caller then checks the fifth.
            Assert.False(scene.panelCanvas.activeSelf);
            Play.Run(1);
            Hit(scene);
        }
    }

    [Fact]
    public void DadTellsEachJokeOnceAndThrowsEveryWord()
    {
        // Two jokes holding eight letters in four words.
        MainScene scene = Play.Game("ab cd ef", "gh");
        List<(float time, string letter)> thrown = new List<(float, string)>();
        float start = Time.time;
        for (int frame = 0; frame < 60 * 12; frame++)
        {
            Host.Step();
            // Letters of one word are launched in the same frame, so equal times mark one word;
            // the mesh name is the letter drawn.
            thrown.AddRange(scene.Launched().Select(p => (Time.time - start, p.GetComponent<MeshFilter>().mesh.name)));
        }

        Assert.Empty(scene.dad.JokeList);
        Assert.Equal(4, scene.dadAnimator.triggers.Count(t => t == "talk"));
        // Sorted, the thrown letters are exactly ABCDEFGH: every letter of both jokes once, upper
        // case, with the spaces not thrown.
        Assert.Equal("ABCDEFGH", string.Concat(thrown.Select(t => t.letter).OrderBy(l => l)));
        Assert.True(thrown[0].time >= 2);
        float[] words = thrown.Select(t => t.time).Distinct().ToArray();
        // Consecutive words are at least 0.35 s apart, and at least one gap is three seconds or
        // more.
        Assert.All(words.Zip(words.Skip(1)), w => Assert.True(w.Second - w.First >= 0.35f));
        Assert.Contains(words.Zip(words.Skip(1)), w => w.Second - w.First >= 3);
        // After both jokes the damage has stepped from 20 to 34, as in the difficulty test.
        Assert.Equal(34, scene.manager.activeStat.projectileDmg);
    }

    [Fact]
    public void WordFliesAsLettersToOneTargetAndLandsAsImpacts()
    {
        MainScene scene = Play.Game();
        // Moving the player far above keeps the letters from hitting it.
        scene.player.transform.position = new Vector3(0, 50, 0);
        scene.manager.ShootWord("ñb?");
        Projectile[] letters = scene.projectiles.Take(3).ToArray();
        // The three characters give meshes N, B and A.
        Assert.Equal(new[] { "N", "B", "A" }, letters.Select(p => p.GetComponent<MeshFilter>().mesh.name));
        Assert.All(letters, p => Assert.True(p.gameObject.activeSelf));
        // All letters share one end point at height 0.5 and start near (0, 2, 9).
        Vector3 end = letters[0].endPoint;
        Assert.Equal(0.5f, end.y);
        Assert.All(letters, p => Assert.Equal(end, p.endPoint));
        Play.Near(new Vector3(0, 2, 9), letters[0].transform.position);

        // Timeline: at 1 s the first letter has shrunk to 0.6 to 0.7, is still above height 2, and
        // its marker shows. At 1.75 s the marker is gone but the letter still flies. By 2.05 s the
        // letter has landed as the first impact, 0.01 above the end point, while the third is
        // still in flight.
        Play.Run(1);
        Assert.InRange(letters[0].transform.localScale.x, 0.6f, 0.7f);
        Assert.True(letters[0].transform.position.y > 2);
        Assert.True(scene.markers[0].gameObject.activeSelf);
        Play.Run(0.75f);
        Assert.True(letters[0].gameObject.activeSelf);
        Assert.False(scene.markers[0].gameObject.activeSelf);
        Play.Run(0.3f);
        Assert.False(letters[0].gameObject.activeSelf);
        Assert.True(letters[2].gameObject.activeSelf);
        Assert.True(scene.impacts[0].gameObject.activeSelf);
        Assert.False(scene.impacts[1].gameObject.activeSelf);
        Play.Near(end + Vector3.up * 0.01f, scene.impacts[0].position);

        // By 2.55 s every letter has landed and the first three impacts sit at full scale.
        Play.Run(0.5f);
        Assert.All(letters, p => Assert.False(p.gameObject.activeSelf));
        Assert.All(scene.impacts.Take(3), i => Assert.Equal(Vector3.one, i.localScale));
    }

    [Fact]
    public void JokesStepTheDifficultyAndTheLastEndsInVictoryOnceLettersLand()
    {
        MainScene scene = Play.Game();
        scene.player.transform.position = new Vector3(0, 50, 0);
        int steps = 0, finishes = 0;
        scene.manager.ChangeDificultyAction += () => steps++;
        System.Action<bool> finished = victory => finishes++;
        // The event is static and lives across tests, so the handler is removed again below.
        ProjectileManager.GameFinishAction += finished;

        scene.manager.ShootWord("ab");
        scene.manager.AddNewJoke();
        // One joke leaves damage at 20; the second raises it once, to 34.
        Assert.Equal(20, scene.manager.activeStat.projectileDmg);
        scene.manager.AddNewJoke();
        Assert.Equal(1, steps);
        Assert.Equal(34, scene.manager.activeStat.projectileDmg);
        scene.manager.AddNewJoke();
        scene.manager.AddNewJoke();
        // After the fourth joke the game does not end while the word "ab" is still flying; the
        // panel shows only once the letters have landed.
        Play.Run(1);
        Assert.False(scene.panelCanvas.activeSelf);

        Play.Run(1.5f);
        ProjectileManager.GameFinishAction -= finished;
        Assert.Equal(1, finishes);
        Assert.True(scene.panelCanvas.activeSelf);
        Assert.Equal("You didn't understand the joke", scene.panelText.text);
        // After the end, ShootWord launches nothing.
        scene.manager.ShootWord("cd");
        Assert.All(scene.projectiles, p => Assert.False(p.gameObject.activeSelf));
    }

    [Fact]
    public void JTurnsHTurnsBackAndAJumpsOnlyFromTheGround()
    {
        MainScene scene = Play.Game();
        // One frame passes before any input is given.
        Host.Step();
        // Pressing J and H together gives a positive yaw of 2; H alone gives a yaw of -2.
        Play.Press(KeyCode.J, KeyCode.H);
        Play.Near(new Vector3(0, 2, 0), scene.body.angularVelocity);
        Play.Press(KeyCode.H);
        Play.Near(new Vector3(0, -2, 0), scene.body.angularVelocity);

        Play.Press(KeyCode.A);
        // From rest, a jump sets velocity to (0, 5, 3) and starts the particles.
        Play.Near(new Vector3(0, 5, 3), scene.body.velocity);
        Assert.True(scene.particlePeo.isPlaying);

        scene.player.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        Play.Press(KeyCode.A);
        // Stub bodies keep their velocity and AddForce adds to it, so an unchanged (0, 5, 3) shows
        // that the press at height 1 added no jump.
        Play.Near(new Vector3(0, 5, 3), scene.body.velocity);
    }

    [Fact]
    public void LetterHitCostsLifeOncePerImmunityWindow()
    {
        MainScene scene = Play.Game();
        Hit(scene);
        // One hit of 20 fills the bar to 0.2. A second hit at once changes nothing, and a hit one
        // second later brings it to 0.4.
        Assert.Equal(0.2f, scene.lifeBar.fillAmount, 4);
        Assert.True(scene.lifeCanvas.activeSelf);
        Assert.Contains("Shake", scene.cameraAnimator.triggers);
        Assert.True(scene.particleHit.isPlaying);
        Hit(scene);
        Assert.Equal(0.2f, scene.lifeBar.fillAmount, 4);

        Play.Run(1);
        Assert.False(scene.lifeCanvas.activeSelf);
        // After a second the life canvas is hidden and the hit particles stop.
        Assert.False(scene.particleHit.isPlaying);
        Hit(scene);
        Assert.Equal(0.4f, scene.lifeBar.fillAmount, 4);
    }

    [Fact]
    public void DefeatShowsThePanelAtOnceThenJAReplaysAndHAQuits()
    {
        MainScene scene = Play.Game();
        HitUntilDefeat(scene);
        Assert.True(scene.panelCanvas.activeSelf);
        Assert.Equal("You Laughed", scene.panelText.text);

        // Holding J and A on the defeat panel reloads the scene within 3.5 s.
        Host.keys.UnionWith(new[] { KeyCode.J, KeyCode.A });
        Play.Run(3.5f);
        Host.keys.Clear();
        MainScene again = MainScene.current;
        Assert.NotSame(scene, again);
        // The old scene's objects are destroyed, so they compare as false.
        Assert.False(scene.panelCanvas);
        Assert.False(again.panelCanvas.activeSelf);
        // Only one subscriber remains after the reload.
        Assert.Single(ProjectileManager.GameFinishAction.GetInvocationList());
        HitUntilDefeat(again);
        Assert.Equal("You Laughed", again.panelText.text);

        Host.keys.UnionWith(new[] { KeyCode.H, KeyCode.A });
        Play.Run(3.5f);
        Assert.True(Host.quit);
        // The quit flag is shared by all tests, so it is reset here.
        Host.quit = false;
    }
}
