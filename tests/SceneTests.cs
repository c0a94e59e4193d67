/*
 * Drives the block, camera and cursor scripts through the engine classes frame by frame. It checks
 * positions, pitches, volumes and play state against fixed timings. Time.time is a static that
 * keeps growing across tests and is never reset here, so each assertion counts frames from an
 * action rather than reading absolute times. Camera wires all seven audio fields and sends Start,
 * and the music, effect and volume tests build on it.
 */
using UnityEngine;
using Xunit;

// Builds objects as the host does and sends Start, then Update per frame with Time advanced.
public class SceneTests {
    /// <summary>
    /// One frame is 1/64 s. As a power of two it keeps summed times exact, so 320 frames land
    /// exactly on 5 s.
    /// </summary>
    const float Step = 1 / 64f;

    static void Frames(int count, params GameObject[] scene) {
        for (int frame = 0; frame < count; frame++) {
            Time.deltaTime = Step;
            Time.time += Step;
            foreach (GameObject item in scene) item.SendMessage("Update");
        }
    }

    /// <summary>
    /// Start is sent only after every source field is set, so no sound is unwired when Start runs.
    /// </summary>
    static CamDriftScript Camera(GameObject cameraObject) {
        CamDriftScript cam = cameraObject.AddComponent<CamDriftScript>();
        cam.open12 = cameraObject.AddComponent<AudioSource>();
        cam.mainloop = cameraObject.AddComponent<AudioSource>();
        cam.tutorial = cameraObject.AddComponent<AudioSource>();
        cam.place = cameraObject.AddComponent<AudioSource>();
        cam.hurt = cameraObject.AddComponent<AudioSource>();
        cam.clear = cameraObject.AddComponent<AudioSource>();
        cam.burst = cameraObject.AddComponent<AudioSource>();
        cameraObject.SendMessage("Start");
        return cam;
    }

    [Fact]
    public void DropInFallsThirtyPercentAFrameAndRestsOnItsCell() {
        GameObject blockObject = new GameObject();
        BasicBlock block = blockObject.AddComponent<BasicBlock>();
        blockObject.SendMessage("Start");
        bool startedAbove = false;
        for (int drop = 0; drop < 20; drop++) {
            block.DropIn(2, 5);
            Frames(1, blockObject);
            float height = blockObject.transform.position.y;
            // These bounds are .7 times .625 and .7 times 20, so the start before that first 70%
            // step lies between .625 and 20.
            Assert.InRange(height, .625f * .7f, 20f * .7f);
            startedAbove |= height > .625f;
            for (int frame = 0; frame < 15; frame++) {
                Frames(1, blockObject);
                Assert.Equal(height > .625f ? height * .7f : .625f, blockObject.transform.position.y);
                height = blockObject.transform.position.y;
            }
            // Cell (2, 5) is expected at x −1.1 and z −2.2, to four decimals, on every drop.
            Assert.Equal(-1.1f, blockObject.transform.position.x, 4);
            Assert.Equal(.625f, height);
            Assert.Equal(-2.2f, blockObject.transform.position.z, 4);
        }
        // At least one of the 20 drops must begin above the rest height, so the fall itself gets
        // exercised.
        Assert.True(startedAbove);
    }

    [Fact]
    public void BlowUpPlaysParticlesHidesBlockAndTakesItOutOfPlayAfterFiveSeconds() {
        GameObject blockObject = new GameObject();
        BasicBlock block = blockObject.AddComponent<BasicBlock>();
        block.PS_REF = blockObject.AddComponent<ParticleSystem>();
        block.MR_REF = blockObject.AddComponent<MeshFilter>();
        Renderer renderer = blockObject.AddComponent<Renderer>();
        blockObject.SendMessage("Start");
        block.BlowUp();
        Assert.True(block.PS_REF.isPlaying);
        Assert.False(renderer.enabled);
        Frames(319, blockObject);
        Assert.True(blockObject);
        Frames(1, blockObject);
        Assert.False(blockObject);
        Assert.False(block);
    }

    [Fact]
    public void CameraDriftsToANewPointOnceTimerReachesLimitAndFacesTheOrigin() {
        GameObject cameraObject = new GameObject();
        cameraObject.transform.position = new Vector3(0, 10, 0);
        CamDriftScript cam = Camera(cameraObject);
        cam.MaxDriftRadius = 2;
        cam.smooth = 4;
        cam.timerlimit = .5f;
        cam.cameraWeightedHeight = 7;
        Frames(32, cameraObject);
        Assert.Equal(10f, cam.nextPosition.y);
        Frames(1, cameraObject);
        Assert.Equal(Step, cam.timer);
        Assert.InRange(cam.nextPosition.x, -2f, 2f);
        Assert.Equal(7f, cam.nextPosition.y);
        Assert.InRange(cam.nextPosition.z, -2f, 2f);
        // Each frame the position is expected to move smooth × Step = 4/64 of the way to the
        // target, e.g. from height 10 to 10 + (7 − 10) × .0625 = 9.8125. Meanwhile forward points
        // at the origin from the position held before that move.
        for (int frame = 0; frame < 5; frame++) {
            Vector3 before = cameraObject.transform.position;
            Frames(1, cameraObject);
            Vector3 after = cameraObject.transform.position;
            Assert.Equal(before.y + (7f - before.y) * 4 * Step, after.y, 4);
            Assert.Equal(before.x + (cam.nextPosition.x - before.x) * 4 * Step, after.x, 4);
            Vector3 toOrigin = new Vector3(-before.x, -before.y, -before.z).normalized;
            Assert.Equal(toOrigin.x, cameraObject.transform.forward.x, 4);
            Assert.Equal(toOrigin.y, cameraObject.transform.forward.y, 4);
        }
    }

    [Fact]
    public void MusicPlaysIntroThenLoopAfterTwelveSecondsAndFadesOnKill() {
        GameObject cameraObject = new GameObject();
        CamDriftScript cam = Camera(cameraObject);
        Frames(64 * 13, cameraObject);
        Assert.False(cam.mainloop.isPlaying);
        cam.PlayMusic();
        Assert.True(cam.open12.isPlaying);
        Frames(64 * 12 - 1, cameraObject);
        Assert.False(cam.mainloop.isPlaying);
        Frames(1, cameraObject);
        Assert.True(cam.mainloop.isPlaying);
        cam.KillMusic();
        Frames(1, cameraObject);
        Assert.Equal(.995f, cam.open12.pitch, 4);
        Assert.Equal(.995f, cam.mainloop.pitch, 4);
        Assert.Equal(.995f, cam.tutorial.pitch, 4);
        Frames(250, cameraObject);
        Assert.Equal(0f, cam.open12.pitch);
        Assert.Equal(0f, cam.mainloop.pitch);
        Assert.Equal(0f, cam.tutorial.pitch);
        cam.PlayMusic();
        Assert.False(cam.mainloop.isPlaying);
        Frames(64 * 12, cameraObject);
        Assert.True(cam.open12.isPlaying && cam.mainloop.isPlaying);
        Assert.Equal(1f, cam.open12.pitch);
        Assert.Equal(1f, cam.mainloop.pitch);
        cam.PlayTutorialMusic();
        Assert.True(cam.tutorial.isPlaying);
        Assert.Equal(1f, cam.tutorial.pitch);
    }

    [Fact]
    public void SoundEffectsPlayWithinTheirPitchBands() {
        CamDriftScript cam = Camera(new GameObject());
        for (int play = 0; play < 50; play++) {
            cam.PlayPlaceSound();
            Assert.InRange(cam.place.pitch, .8f, 1.2f);
            cam.PlayDamageSound();
            Assert.InRange(cam.hurt.pitch, .8f, 1.2f);
            cam.PlayClearSound(false, 3);
            Assert.InRange(cam.clear.pitch, 1.2999f, 1.4001f);
            cam.PlayClearSound(true, 3);
            Assert.InRange(cam.clear.pitch, .5f, .75f);
        }
        cam.PlayBurstSound();
        Assert.True(cam.place.isPlaying && cam.hurt.isPlaying && cam.clear.isPlaying && cam.burst.isPlaying);
    }

    [Fact]
    public void VolumesSetMusicAndEffectsApart() {
        CamDriftScript cam = Camera(new GameObject());
        AudioSource[] music = { cam.open12, cam.mainloop, cam.tutorial };
        AudioSource[] effects = { cam.place, cam.hurt, cam.clear, cam.burst };
        cam.SetBGMVolume(.3f);
        Assert.All(music, source => Assert.Equal(.3f, source.volume));
        Assert.All(effects, source => Assert.Equal(1f, source.volume));
        cam.SetSFXVolume(.6f);
        Assert.All(effects, source => Assert.Equal(.6f, source.volume));
        Assert.All(music, source => Assert.Equal(.3f, source.volume));
    }

    [Fact]
    public void CursorSpinsOneDegreePerAxisPerFrame() {
        GameObject cursorObject = new GameObject();
        cursorObject.AddComponent<CursorAnim>();
        cursorObject.SendMessage("Start");
        Frames(3, cursorObject);
        Assert.Equal(new Vector3(3, 3, 3), cursorObject.transform.eulerAngles);
    }
}
