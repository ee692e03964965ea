/*
 * Keeps this object offsetX units right of the target on x, leaving y and z unchanged.
 */
using UnityEngine;

public class XAxisFollow : MonoBehaviour {

    public Transform target;
    public float offsetX = 2;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.position = new Vector3((target.position.x + offsetX), this.transform.position.y, this.transform.position.z);   
	}
}
