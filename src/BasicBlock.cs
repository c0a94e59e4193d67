/*
 * Drops a block from a random height onto a grid cell, then can burst it with particles and remove
 * it.
 */
using UnityEngine;

public class BasicBlock : MonoBehaviour {
    public ParticleSystem PS_REF;
    public MeshFilter MR_REF;
    private Vector3 animIn;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Height shrinks 30% per frame, e.g. 20 to 14 to 9.8, then snaps to 0.625.
        if (animIn.y > .625f) {
            animIn.y = animIn.y * .7f;
        } else {
            animIn.y = .625f;
        }
        this.gameObject.transform.position = animIn;
	}
    public void DropIn(int x, int y) {
        float randy = Random.Range(.5f, 20f);
        animIn = new Vector3(((x - 3) * 1.1f), randy, ((y-3)  * -1.1f));

    }
    public void BlowUp() {
        PS_REF.Play();
        MR_REF.renderer.enabled = false;
        Destroy(this.gameObject, 5);
    }
}
