using UnityEngine;

/// <summary>
/// Grounded state for the character, driven by trigger overlaps with objects tagged Platform.
/// </summary>
public class footCollide : MonoBehaviour {
    public bool isGround = false;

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
            isGround = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Platform")
        {
            // Leaving any single platform clears the flag, even while another is still overlapped.
            isGround = false;
        }
    }
}
