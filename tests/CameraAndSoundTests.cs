/*
 * Loads a campaign level through TestGame, then runs its camera scripts and the sound controllers
 * frame by frame with EngineHost.RunSeconds. It checks the camera's viewport centre, position and
 * orthographic size, and the audio sources' play state, volume and clip.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraAndSoundTests
{
    private static Camera OpenLevel()
    {
        TestGame.Open();
        TestGame.Load("10 - Campaign 1-02");
        return Camera.main;
    }

    [Fact]
    public void FollowCentresTheTargetAndKeepsItCentred()
    {
        var camera = OpenLevel();
        var target = new GameObject("Target").transform;
        target.position = new Vector3(7, -3, 0);
        camera.GetComponent<Camera_SmoothFollow2d>().StartFollowing(target);
        // Centring must already hold right after StartFollowing, before any frame runs, so the
        // camera has to be placed on the target at once.
        Assert.Equal((0.5f, 0.5f), (camera.WorldToViewportPoint(target.position).x, camera.WorldToViewportPoint(target.position).y));

        target.position = new Vector3(12, 4, 0);
        EngineHost.RunSeconds(1.5f);
        var centre = camera.WorldToViewportPoint(target.position);
        Assert.Equal(0.5f, centre.x, 2);
        Assert.Equal(0.5f, centre.y, 2);
    }

    [Fact]
    public void GoToWorldPositionReachesTheTargetLessTheOffsetAndZoomEndsAtStartSizePlusOffset()
    {
        var camera = OpenLevel();
        camera.GetComponent<Camera_SmoothFollow2d>().enabled = false;
        var mover = camera.GetComponent<Camera_SmoothPosition>();
        mover.CameraOffset = new Vector2(1, 2);
        var arrived = false;
        mover.GoToWorldPosition(new Vector2(10, 5), 1f, done => arrived = done);
        EngineHost.RunSeconds(1.2f);
        Assert.True(arrived);
        // The target less the offset: (10 − 1, 5 − 2) gives (9, 3), with z at −10.
        Assert.Equal(new Vector3(9, 3, -10), camera.transform.position);

        var zoom = camera.GetComponent<Camera_SmoothZoom>();
        zoom.ChangeZoom(2, 0.5f);
        EngineHost.RunSeconds(0.2f);
        // A repeat call in the middle of a zoom must not stack: the size still ends at start size
        // plus 2, which puts this level's camera at 7.
        zoom.ChangeZoom(2, 0.5f);
        EngineHost.RunSeconds(1);
        Assert.Equal(7f, camera.orthographicSize);
    }

    [Fact]
    public void FadesStopRestoreAndRiseAndClipsPlay()
    {
        TestGame.Open();
        var sfx = SfxController.Instance;
        var source = sfx.GetComponent<AudioSource>();
        source.Play();
        sfx.StartCoroutine(sfx.FadeOut(0.5f));
        EngineHost.RunSeconds(0.7f);
        // The 0.7 s wait outlasts the 0.5 s fade, and by then the source must be stopped with its
        // volume back at 0.5.
        Assert.Equal((false, 0.5f), (source.isPlaying, source.volume));

        sfx.StartCoroutine(sfx.FadeIn(0.2f));
        EngineHost.RunSeconds(1.2f);
        Assert.Equal((true, 1f), (source.isPlaying, source.volume));

        var music = MusicController.Instance;
        music.StartCoroutine(music.LowerVolume());
        EngineHost.RunSeconds(1.5f);
        music.StartCoroutine(music.IncreaseVolume());
        EngineHost.RunSeconds(9);
        // The volume is compared to one decimal place only.
        Assert.Equal(0.6f, music.GetComponent<AudioSource>().volume, 1);

        var clips = new[] { new AudioClip(), new AudioClip() };
        source.Stop();
        SoundController.PlaySingle(source, clips[1]);
        Assert.Equal((true, clips[1]), (source.isPlaying, source.clip));
        source.Stop();
        SoundController.RandomizeSfx(source, clips);
        // RandomizeSfx may pick either clip, so the test checks only that the one playing is among
        // them.
        Assert.True(source.isPlaying && clips.Contains(source.clip));
    }
}
