/*
 * Animates one XP sprite that flies up, spins and fades. activateXP gives the Rigidbody2D strong
 * gravity, a random upward impulse and a random spin, and makes the sprite opaque. cleanUp waits
 * 0.5 seconds, starts the fade, then after 1.4 seconds more puts the sprite back at its parent's
 * position and stops its physics. OnDisable does the same reset if the object is disabled
 * mid-flight, since Unity stops the coroutine then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using System;

public class xpScript : MonoBehaviour {
    public GameObject xp;
    Renderer rend;
    Color col;
    private Rigidbody2D rigid;
    bool fade;
	private bool active = false;

    // Use this for initialization
    void MyStart() {

        rigid = xp.GetComponent<Rigidbody2D>();

        // Random.Range with ints excludes the maximum, so the impulse is x -50..49 and y 250..349,
        // and the torque is -5..4.
        int x = UnityEngine.Random.Range(0, 100);
        int y = UnityEngine.Random.Range(0, 100);
        int z = UnityEngine.Random.Range(0, 10);

        rigid.gravityScale = 50f;
        rigid.AddForce(new Vector2((float)(-50 + x), (float)(250 + y)), ForceMode2D.Impulse);
        rigid.AddTorque(-5 + z, ForceMode2D.Impulse);
        col = xp.GetComponent<Image>().color;
        
        // Alpha is forced to 1 so a reused sprite starts fully visible after its previous fade.
        col.a = 1;
        fade = false;
        GetComponent<Image>().color = col; //set alpha to 1 - completely opaque
        

        StartCoroutine(cleanUp());
    }

    // Update is called once per frame
    void Update() {
        if (!fade)
            return;

        // Alpha drops by 1 per second, so the fade finishes in about one second, inside cleanUp's
        // 1.4-second window.
        if (col.a > 0) {
            col.a -= 1 * Time.deltaTime;
        }

        GetComponent<Image>().color = col;

    }

    public void activateXP(){
        MyStart();
    }
    
    void OnEnable()
    {

    }

    void OnDisable(){
        // active is true only while cleanUp is running, so the reset happens only when the sprite
        // is disabled mid-animation.
        if(active){
            xp.transform.localPosition = xp.transform.parent.localPosition;
            xp.transform.rotation = Quaternion.identity;
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = 0f;
            rigid.gravityScale = 0f;
            col.a = 0;
            GetComponent<Image>().color = col;
        }

	}
    IEnumerator ExecuteAfterTime(float time) {
        yield return new WaitForSeconds(time);

        fade = true;
    }
    
    IEnumerator ExecuteAfterTime2(float time){
        yield return new WaitForSeconds(time);
		xp.transform.localPosition = xp.transform.parent.localPosition;
		xp.transform.rotation = Quaternion.identity;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = 0f;
		rigid.gravityScale = 0f;

    }

    IEnumerator cleanUp(){
		active = true;
        yield return new WaitForSeconds(0.5f);
        
        fade = true;
        yield return new WaitForSeconds(1.4f);
		active = false;
		// Putting the sprite back at its parent and clearing velocity and gravity lets the next
		// activateXP start from rest.
		xp.transform.localPosition = xp.transform.parent.localPosition;
		xp.transform.rotation = Quaternion.identity;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = 0f;
		rigid.gravityScale = 0f;
    }
}
