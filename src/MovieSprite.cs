using UnityEngine;

/// <summary>
/// Holds no state or behaviour, so attaching it changes nothing.
/// </summary>
public class MovieSprite : MonoBehaviour {

	void Start () {

		

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
