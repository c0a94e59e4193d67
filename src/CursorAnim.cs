using UnityEngine;

public class CursorAnim : MonoBehaviour {
    public Vector3 rotVector;
	// Use this for initialization
	void Start () {
        rotVector = new Vector3(1, 1, 1);

	}
	
	// Update is called once per frame
	void Update () {
        // This adds one degree per frame on each axis, so the spin speed follows the frame rate.
        transform.Rotate(rotVector);
	}
}
