/*
 * Sets an Animator's isGame and isGround booleans from a charMovement and a footCollide on other
 * objects, and keeps this object pinned under the character.
 */
using UnityEngine;

public class VincentAnim : MonoBehaviour {

    public GameObject Char;
    public GameObject FootColli;
    public Animator AnimControl;

    private charMovement _charMov;
    private footCollide _footColli;

	void Start () {
        AnimControl = gameObject.GetComponent<Animator>();
        _charMov = Char.GetComponent<charMovement>();
        _footColli = FootColli.GetComponent<footCollide>();
	}
	
	void LateUpdate () {
        if(_charMov.isGame == false)
        {
            AnimControl.SetBool("isGame", false);
        }
        else
        {
            AnimControl.SetBool("isGame", true);
            if(_footColli.isGround == true)
            {
                AnimControl.SetBool("isGround", true);
            }
            else
            {
                AnimControl.SetBool("isGround", false);
            }
        }

        // This runs in LateUpdate, so it uses the character's position after this frame's
        // movement.
        transform.position = new Vector3(Char.transform.position.x, Char.transform.position.y - 0.889f, Char.transform.position.z);
	}
}
