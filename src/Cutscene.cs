using UnityEngine;

/// <summary>
/// An empty component. It has no behaviour of its own.
/// </summary>
public class Cutscene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
