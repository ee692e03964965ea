/*
 * Marks the object named Char as lost when this trigger meets a Platform-tagged collider. It logs
 * that collider's root object name and stores it as lastWallName.
 */
using UnityEngine;

public class loseTrigger : MonoBehaviour {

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
            charMovement charMov = GameObject.Find("Char").GetComponent<charMovement>();
            
            charMov.isLose = true;
            Debug.Log(other.transform.root.name);
            charMov.lastWallName = other.transform.root.name;
        }       
    }
}
