using UnityEngine;

/// <summary>
/// Gives its body one sideways push on start.
/// </summary>
public class PushScript : MonoBehaviour {
    public float forceAmount;
	// Use this for initialization
	void Start () 
    {
       rigidbody2D.AddForce( new Vector2(forceAmount, 0), ForceMode2D.Impulse);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
