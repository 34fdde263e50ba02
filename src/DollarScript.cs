/*
 * Animates one flying dollar. activateDollar throws it with random force and spin under strong
 * gravity. cleanUp then fades it out and puts it back at its parent's position with physics
 * stopped, ready to be thrown again. OnDisable does the same reset if the object is disabled while
 * a throw is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DollarScript : MonoBehaviour
{

    public GameObject dollar;
    
    //components
    private Renderer rend;
    private Color col;
    private Rigidbody2D rigid;

    //time variables
    private bool fade = false;
	private bool active = false;
    
    // Use this for initialization
    void MyStart () {
        //components
        rigid = dollar.GetComponent<Rigidbody2D>();
        // Range on ints excludes the maximum, so the impulse is -50 to 49 sideways and 250 to 349
        // upward, and the torque is -5 to 4.
        int rand = UnityEngine.Random.Range(0,100);
        int rand2 = UnityEngine.Random.Range(0,100);
        int rand3 = UnityEngine.Random.Range(0,10);

        rigid.gravityScale = 50f;
        rigid.AddForce(new Vector2(-50+rand,250 + rand2), ForceMode2D.Impulse);
        rigid.AddTorque(-5 + rand3, ForceMode2D.Impulse);


        //white and normal
        col = dollar.GetComponent<Image>().color;
        // The color read above is replaced; the sprite starts white and fully opaque.
        col = Color.white;
        col.a = 1.0f;
        
        //fading
        fade = false;
        
        GetComponent<Image>().color = col;
        StartCoroutine(cleanUp());
	}
	
    // Update is called once per frame
    void Update() {
        if(!fade)
            return;
        
        if (col.a > 0)
        {
            // Alpha falls by 1 per second, so a full fade takes about one second.
            col.a -= 1f * Time.deltaTime;
        }
        GetComponent<Image>().color = col;
    }
	
	public void activateDollar()
	{
		MyStart();
	}
	
	void OnEnable() {
	}

	void OnDisable() {
		// active is true only while cleanUp runs, so only an interrupted throw is reset here.
		if(active) {
			dollar.transform.localPosition = dollar.transform.parent.localPosition;
			dollar.transform.rotation = Quaternion.identity;
			rigid.velocity = Vector3.zero;
			rigid.angularVelocity = 0f;
			rigid.gravityScale = 0f;
			col.a = 0.0f;
			GetComponent<Image>().color = col;
		}
	}
	
	IEnumerator ExecuteAfterTime(float time) {
        yield return new WaitForSeconds(time);

        // Code to execute after the delay
        fade = true;
    }
	
	IEnumerator ExecuteAfterTime2(float time) {
        yield return new WaitForSeconds(time);

        // Code to execute after the delay
        dollar.transform.localPosition = dollar.transform.parent.localPosition;
        dollar.transform.rotation = Quaternion.identity;
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = 0f;
        rigid.gravityScale = 0f;
    }

	/// <summary>
	/// Fading starts after 0.5 seconds and the reset comes 1.4 seconds later, 1.9 seconds in all,
	/// inside the container's 2-second window.
	/// </summary>
	IEnumerator cleanUp() {
		active = true;
		yield return new WaitForSeconds(0.5f);
		fade = true;
        yield return new WaitForSeconds(1.4f);
		active = false;
        dollar.transform.localPosition = dollar.transform.parent.localPosition;
        dollar.transform.rotation = Quaternion.identity;
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = 0f;
        rigid.gravityScale = 0f;
	}

}
