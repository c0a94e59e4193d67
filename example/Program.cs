// The host's part that Unity plays for the scripts: builds what a scene would hold, sends Start
// once and Update every frame while advancing Time, and calls the scripts' public methods.
using System;
using UnityEngine;

// Three integer arguments are required; without them the usage line is printed and the process
// exits with code 1.
if (args.Length < 3) {
    Console.WriteLine("usage: dotnet run --project example -- X Y LEVEL   (board cell X, Y from 0 to 6; difficulty level)");
    return 1;
}
// int.Parse throws on text that is not an integer, and no range check is made here on the cell or
// level values.
int cellX = int.Parse(args[0]);
int cellY = int.Parse(args[1]);
int level = int.Parse(args[2]);

// The block gets the particle system and mesh filter it is wired to, plus a Renderer. The renderer
// shortcut finds that Renderer by type, and the blow-up report reads it.
GameObject blockObject = new GameObject();
BasicBlock block = blockObject.AddComponent<BasicBlock>();
block.PS_REF = blockObject.AddComponent<ParticleSystem>();
block.MR_REF = blockObject.AddComponent<MeshFilter>();
blockObject.AddComponent<Renderer>();

GameObject cameraObject = new GameObject();
cameraObject.transform.position = new Vector3(0, 10, 0);
// Each sound field is wired to its own AudioSource on the camera object before Start is sent, so
// each music and effect call below acts on a separate source.
CamDriftScript cam = cameraObject.AddComponent<CamDriftScript>();
cam.open12 = cameraObject.AddComponent<AudioSource>();
cam.mainloop = cameraObject.AddComponent<AudioSource>();
cam.tutorial = cameraObject.AddComponent<AudioSource>();
cam.place = cameraObject.AddComponent<AudioSource>();
cam.hurt = cameraObject.AddComponent<AudioSource>();
cam.clear = cameraObject.AddComponent<AudioSource>();
cam.burst = cameraObject.AddComponent<AudioSource>();
cam.MaxDriftRadius = 3;
cam.smooth = 1;
cam.timerlimit = 4;
cam.cameraWeightedHeight = 10;

GameObject cursorObject = new GameObject();
cursorObject.AddComponent<CursorAnim>();
GameObject dataObject = new GameObject();
dataObject.AddComponent<DataStructures>();

// Start and each Update reach the objects in this order, and SendMessage skips any object that is
// out of play.
GameObject[] scene = { blockObject, cameraObject, cursorObject, dataObject };
foreach (GameObject item in scene) item.SendMessage("Start");

// Each frame is 1/64 s, a power of two, so Time.time sums stay exact: 64 frames make one second
// and 800 make 12.5 s.
void Frames(int count) {
    for (int frame = 0; frame < count; frame++) {
        Time.deltaTime = 1 / 64f;
        Time.time += Time.deltaTime;
        foreach (GameObject item in scene) item.SendMessage("Update");
    }
}
string Audio(AudioSource source) {
    return $"pitch {source.pitch:F3}, volume {source.volume:F2}, {(source.isPlaying ? "playing" : "stopped")}";
}

block.DropIn(cellX, cellY);
// The loop stops only when the height equals .625 exactly, the resting height the scene test
// expects DropIn to settle on.
for (int frame = 1; blockObject.transform.position.y != .625f; frame++) {
    Frames(1);
    Console.WriteLine($"block frame {frame}: {blockObject.transform.position}");
}
Console.WriteLine($"block landed at {blockObject.transform.position}");

Cluster next = new Cluster();
next.Roll(level);
Console.WriteLine($"cluster at level {level}: colours [{next.piece[0][0].color} {next.piece[0][1].color}] [{next.piece[1][0].color} {next.piece[1][1].color}], size {next.clusterSize}");

// The scene test expects the loop to start 768 frames (12 s) after PlayMusic, so by 800 frames
// both the intro and the loop report playing.
cam.PlayMusic();
Console.WriteLine($"music started: intro {Audio(cam.open12)}; loop {Audio(cam.mainloop)}");
Frames(800);
Console.WriteLine($"12.5 s later: intro {Audio(cam.open12)}; loop {Audio(cam.mainloop)}");
cam.PlayTutorialMusic();
Console.WriteLine($"tutorial {Audio(cam.tutorial)}");
cam.PlayPlaceSound();
cam.PlayDamageSound();
// Combo 3 with false gives the higher clear pitch band, and the same call with true below gives
// the lower one.
cam.PlayClearSound(false, 3);
cam.PlayBurstSound();
Console.WriteLine($"place {Audio(cam.place)}; hurt {Audio(cam.hurt)}; clear {Audio(cam.clear)}; burst {Audio(cam.burst)}");
cam.PlayClearSound(true, 3);
Console.WriteLine($"clear after a bad play {Audio(cam.clear)}");
// Music and effect volumes are set apart: .5 reaches the three music sources and .8 the four
// effect sources.
cam.SetBGMVolume(.5f);
cam.SetSFXVolume(.8f);
Console.WriteLine($"volumes set: loop {Audio(cam.mainloop)}; burst {Audio(cam.burst)}");
cam.KillMusic();
// After KillMusic the music pitches fall each frame; 64 and then 192 more frames show them at one
// and at four seconds.
Frames(64);
Console.WriteLine($"1 s after KillMusic: intro {Audio(cam.open12)}; loop {Audio(cam.mainloop)}; tutorial {Audio(cam.tutorial)}");
Frames(192);
Console.WriteLine($"4 s after KillMusic: intro {Audio(cam.open12)}; loop {Audio(cam.mainloop)}; tutorial {Audio(cam.tutorial)}");
Console.WriteLine($"camera at {cameraObject.transform.position}, heading for {cam.nextPosition}, facing {cameraObject.transform.forward}");
Console.WriteLine($"cursor angles {cursorObject.transform.eulerAngles}");

// BlowUp plays the particles, hides the renderer and schedules removal. 320 frames is exactly 5 s,
// the first frame at which the object reads as out of play.
block.BlowUp();
Console.WriteLine($"blown up: particles {(block.PS_REF.isPlaying ? "playing" : "stopped")}, renderer {(blockObject.GetComponent<Renderer>().enabled ? "shown" : "hidden")}");
Frames(319);
Console.WriteLine($"319 frames (4.98 s) after BlowUp the block is {(blockObject ? "in play" : "out of play")}");
Frames(1);
Console.WriteLine($"320 frames (5 s) after BlowUp the block is {(blockObject ? "in play" : "out of play")}");
// Exit code 0 marks a completed run.
return 0;
