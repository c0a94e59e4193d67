/*
 * Eases the camera toward random points near the origin while aiming it at the origin, and plays
 * the game's music and sound effects. Update picks a new target every timerlimit seconds and
 * starts the main loop 12 seconds after PlayMusic starts the opener. After KillMusic it lowers the
 * music pitch to zero. The volume setters set background music and effects separately.
 */
using UnityEngine;

public class CamDriftScript : MonoBehaviour {
    public float MaxDriftRadius;
    public Vector3 nextPosition;
    public float smooth;
    public float timer;
    public float timerlimit;
    public float cameraWeightedHeight;
    public AudioSource open12;
    public AudioSource mainloop;
    public AudioSource tutorial;
    public AudioSource place;
    public AudioSource hurt;
    public AudioSource clear;
    public AudioSource burst;
    public float gamestarttime;
    bool loopmusicplaying;
    public bool musicDying;

	// Use this for initialization
	void Start () {
        nextPosition = new Vector3(0, 10, 0);
        // A far-future start time keeps the 12-second loop check in Update from firing until
        // PlayMusic sets the real time.
        gamestarttime = 12000006f;
        open12.pitch = 1f;
        mainloop.pitch = 1f;
        tutorial.pitch = 1f;
	}
	
	// Update is called once per frame
    void Update()
    {
        if (timer >= timerlimit)
        {
            timer = 0;
            // Picks a point within MaxDriftRadius on x and z, lifted to cameraWeightedHeight; e.g.
            // radius 2 and height 10 give y 10, with x and z between -2 and 2.
            nextPosition = (new Vector3(Random.Range(-MaxDriftRadius, MaxDriftRadius), 0, Random.Range(-MaxDriftRadius, MaxDriftRadius)));
            nextPosition.y += cameraWeightedHeight;

        }

        this.transform.LookAt(new Vector3(0, 0, 0), new Vector3(0, 0, 1));

        // Moves a fraction smooth*deltaTime of the remaining gap each frame, so the camera eases
        // toward the target rather than jumping.
        this.transform.position = Vector3.Lerp(this.transform.position, nextPosition, smooth * Time.deltaTime);

        timer += Time.deltaTime;

        if (Time.time >= gamestarttime + 12f && !loopmusicplaying)
        {
            PlayLoop();
            loopmusicplaying = true;
        }

        // Pitch drops 0.005 per frame, about 200 frames from 1; once mainloop's pitch is no longer
        // above zero, all three are pinned to 0.
        if (musicDying && mainloop.pitch > 0)
        {
            open12.pitch = open12.pitch - 0.005f;
            mainloop.pitch = mainloop.pitch - 0.005f;
            tutorial.pitch = tutorial.pitch - 0.005f;
        }
        else if (musicDying)
        {
            open12.pitch = 0f;
            mainloop.pitch = 0f;
            tutorial.pitch = 0f;
        }
    }
    public void PlayMusic()
    {
        loopmusicplaying = false;
        musicDying = false;
        open12.pitch = 1;
        mainloop.pitch = 1;
        open12.Stop();
        mainloop.Stop();
        tutorial.Stop();
        open12.PlayScheduled(0);
        
        gamestarttime = Time.time;
    }
    void PlayLoop()
    {
        mainloop.PlayScheduled(0);
    }
    public void KillMusic()
    {
        musicDying = true;
    }
    public void PlayPlaceSound()
    {
        place.pitch = Random.Range(0.8f, 1.2f);
        place.Play();
    }
    public void PlayDamageSound()
    {
        hurt.pitch = Random.Range(0.8f, 1.2f);
        hurt.Play();
    }
    public void PlayClearSound(bool badplay, int combos)
    {
        if (!badplay)
            clear.pitch = Random.Range(1.0f+(combos*.1f), 1.1f+(combos*.1f));
        else clear.pitch = Random.Range(0.5f, .75f);
        
        clear.Play();
    }
    public void PlayBurstSound()
    {
        burst.Play();
    }
    public void PlayTutorialMusic()
    {
        tutorial.pitch = 1.0f;
        tutorial.Play();
    }
    public void SetBGMVolume(float vol)
    {
        tutorial.volume = vol;
        open12.volume = vol;
        mainloop.volume = vol;
    }
    public void SetSFXVolume(float vol)
    {
        burst.volume = vol;
        clear.volume = vol;
        hurt.volume = vol;
        place.volume = vol;
    }
}
