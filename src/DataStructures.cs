using UnityEngine;


/// <summary>
/// This component defines no fields and no per-frame behaviour.
/// </summary>
public class DataStructures : MonoBehaviour {


	// Use this for initialization
	void Start () {
       
	}
	void Update () {
    }
	
}
