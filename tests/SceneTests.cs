/*
 * Tests the smaller scene scripts: the text wall, the trigger scripts with scene change, the three
 * followers, and cursor hiding. Each test builds its objects inside Play.Load, so they belong to
 * scene 1 and wake on the load step. The test then steps frames or presses keys and checks texts,
 * active flags, recorded animator triggers, transforms and audio state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TextWallWritesEachKeyDownAtAnUnusedPlaceUntilFull()
    {
        TextWall wall = null;
        Play.Load(() =>
        {
            wall = new GameObject().AddComponent<TextWall>();
            wall.charAmount = 3;
            wall.text = wall.gameObject.AddComponent<Text>();
        });
        Host.Step();
        // With charAmount 3 the wall starts as three spaces.
        Assert.Equal("   ", wall.text.text);

        Host.keys.Add(KeyCode.H);
        // Holding H over several frames writes it only once, since only the key-down frame counts.
        Play.Run(0.1f);
        Assert.Equal(1, wall.text.text.Count(c => c == 'H'));
        Play.Press(KeyCode.J, KeyCode.A);
        // The wall is already full after H, J and A, so this press adds nothing. The sorted text
        // is AHJ, and a later press leaves the text unchanged.
        Play.Press(KeyCode.H, KeyCode.J);
        Assert.Equal("AHJ", string.Concat(wall.text.text.OrderBy(c => c)));

        string full = wall.text.text;
        Play.Press(KeyCode.A);
        Assert.Equal(full, wall.text.text);
    }

    [Fact]
    public void TriggersAnswerOnlyThePlayerAndNextSceneLoads()
    {
        GameObject cam01 = null, cam02 = null, player = null, stranger = null;
        CameraChange change = null;
        OpenDoor door = null;
        TriggerPlay play = null;
        NextScene next = null;
        // Makes a trigger box at x on the ground line with the script T attached.
        T Trigger<T>(float x) where T : MonoBehaviour, new()
        {
            GameObject o = new GameObject();
            o.transform.position = new Vector3(x, 0, 0);
            o.AddComponent<Collider>().isTrigger = true;
            return o.AddComponent<T>();
        }
        Play.Load(() =>
        {
            cam01 = new GameObject();
            cam02 = new GameObject();
            cam02.SetActive(false);
            change = Trigger<CameraChange>(0);
            change.cam01 = cam01;
            change.cam02 = cam02;
            change.col = change.GetComponent<Collider>();
            door = Trigger<OpenDoor>(10);
            door.animator = door.gameObject.AddComponent<Animator>();
            play = Trigger<TriggerPlay>(20);
            play.audioSource = play.gameObject.AddComponent<AudioSource>();
            play.audioSource.clip = AudioClip.Create("music", 100, 1, 100, false);
            player = new GameObject { tag = "Player" };
            stranger = new GameObject();
            foreach (GameObject o in new[] { player, stranger })
            {
                o.AddComponent<Collider>();
                // Both movers start at height 50, clear of every trigger box.
                o.transform.position = new Vector3(0, 50, 0);
            }
            next = new GameObject().AddComponent<NextScene>();
        });

        // Entering a box for one step and then leaving it makes exactly one new touch per call.
        void MoveTo(GameObject o, float x)
        {
            o.transform.position = new Vector3(x, 0, 0);
            Host.Step();
            o.transform.position = new Vector3(0, 50, 0);
            Host.Step();
        }
        foreach (float x in new[] { 0f, 10f, 20f })
        {
            MoveTo(stranger, x);
        }
        // Visits by the untagged object change nothing, even two seconds later.
        Play.Run(2.1f);
        Assert.True(cam01.activeSelf);
        Assert.Empty(door.animator.triggers);
        Assert.False(play.audioSource.isPlaying);

        MoveTo(player, 0);
        // The player's first entry turns camera one off and camera two on. After camera one is
        // turned back on by hand, a second entry leaves it on.
        Assert.False(cam01.activeSelf);
        Assert.True(cam02.activeSelf);
        cam01.SetActive(true);
        MoveTo(player, 0);
        Assert.True(cam01.activeSelf);

        MoveTo(player, 10);
        // Entering the door box records a single open trigger.
        Assert.Equal(new[] { "open" }, door.animator.triggers);

        MoveTo(player, 20);
        // Music stays silent at 1.9 s after the visit and is playing by 2 s.
        Play.Run(1.9f);
        Assert.False(play.audioSource.isPlaying);
        Play.Run(0.1f);
        Assert.True(play.audioSource.isPlaying);

        Host.scenes[2] = () => new GameObject();
        // The load happens on the next step. Afterwards the active build index is 2 and the old
        // scene's objects compare as false.
        next.Next(2);
        Host.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(cam01);
    }

    [Fact]
    public void FollowersTrackTheirTargets()
    {
        Transform target = null;
        CameraFollow cam = null;
        EyeFollow eye = null;
        FollowRigidbody follow = null;
        Play.Load(() =>
        {
            target = new GameObject().transform;
            target.position = new Vector3(6, 2, 3);
            target.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            cam = new GameObject().AddComponent<CameraFollow>();
            cam.target = target;
            cam.offset = new Vector3(0, 1, -5);
            cam.transform.position = new Vector3(0, 4, -10);
            eye = new GameObject().AddComponent<EyeFollow>();
            eye.player = target;
            follow = new GameObject().AddComponent<FollowRigidbody>();
            follow.body = follow.gameObject.AddComponent<Rigidbody>();
            follow.target = target.gameObject.AddComponent<Rigidbody>();
            follow.offset = 2;
        });
        Host.Step();

        // After one step only the camera's x has moved, by the target's x of 6 times one step's
        // time.
        Play.Near(new Vector3(6 * Host.step, 4, -10), cam.transform.position);
        // The length of (6, 2, 3) is 7, so this is the unit direction from the origin to the
        // target.
        Play.Near(new Vector3(6, 2, 3) / 7, eye.transform.forward);
        // The body sits 2 above the target and takes its 90 degree yaw, so its forward points
        // right.
        Play.Near(new Vector3(6, 4, 3), follow.body.position);
        Play.Near(Vector3.right, follow.body.rotation * Vector3.forward);
    }

    [Fact]
    public void HideCursorHidesItAtAwake()
    {
        Cursor.visible = true;
        Play.Load(() => new GameObject().AddComponent<HideCursor>());
        // Awake runs on the load step, so the cursor is already hidden when Load returns.
        Assert.False(Cursor.visible);
    }
}
