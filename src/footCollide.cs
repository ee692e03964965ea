using UnityEngine;

/// <summary>
/// Grounded state for the character, driven by trigger overlaps with objects tagged Platform.
/// </summary>
public class footCollide : MonoBehaviour {
    public bool isGround = false;
    int platforms = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Platform")
        {
            platforms++;
            isGround = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Platform")
        {
            // The flag clears only once no platform is still overlapped.
            isGround = --platforms > 0;
        }
    }
}
