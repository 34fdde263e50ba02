/*
 * Turns short, quick touch gestures into four-way swipes, but only while helper.menuOpen holds a
 * non-empty menu name. Each touch's Began phase records a start time and position. Its Ended phase
 * measures the gesture and picks the dominant axis. Horizontal swipes turn wallet pages when the
 * open menu is "wallet", while vertical swipes only print a message. The start fields are shared,
 * so a later touch's Began overwrites an earlier touch's start.
 */
using UnityEngine;

public class SwipeDetect : MonoBehaviour {
	
	private Vector2 fingerStartPos = Vector2.zero;
	private float fingerStartTime;
	private bool isSwipe;
	/// <summary>
	/// Distance and time limits are compared with touch positions in screen pixels and Time.time
	/// seconds.
	/// </summary>
	private float minSwipeDist = 50.0f;
	private float maxSwipeTime = 0.5f;
	public Helper2 helper;
	public Wallet wallet;
	
    private void Update() {
		// No touch phase is handled while no menu is open, so a swipe that begins with the menu
		// closed never records a start.
		if (Input.touchCount > 0 && helper.menuOpen.Length > 0){
		foreach (Touch t in Input.touches){
			switch (t.phase){
				case TouchPhase.Began : //touch began	
				 	isSwipe = true;
           			fingerStartTime = Time.time;
					fingerStartPos = t.position;
					break;
				case TouchPhase.Canceled :
		        	isSwipe = false;
		        	break;
		    	case TouchPhase.Ended:
	       	
		        	float gestureTime = Time.time - fingerStartTime;
		        	float gestureDist = (t.position - fingerStartPos).magnitude;
	 
		        	// A swipe needs under 0.5 s and over 50 px. A touch ending 0.3 s after it
		        	// began and 120 px away counts, while the same path taking 0.6 s is ignored.
		        	if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
		            	Vector2 direction = t.position - fingerStartPos;
		            	Vector2 swipeType = Vector2.zero;
	 
		            	// The larger axis wins. Direction (80, -30) gives a right swipe, and equal
		            	// magnitudes fall to the vertical branch.
		            	if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
		                	swipeType = Vector2.right * Mathf.Sign(direction.x);
		            	}else{
		                	swipeType = Vector2.up * Mathf.Sign(direction.y);
		            	}
	 
			            if(swipeType.x != 0.0f){
			                if(swipeType.x > 0.0f){
			                    // MOVE RIGHT
								print ("--------SWIPE TO RIGHT------------");
								if(helper.menuOpen == "wallet"){
									wallet.turnPage("right");
								}
			                }else{
			                    // MOVE LEFT
								print ("--------SWIPE TO LEFT------------");
								if(helper.menuOpen == "wallet"){
									wallet.turnPage("left");
								}
			                }
			            }
	 
			            if(swipeType.y != 0.0f){
			                if(swipeType.y > 0.0f){
			                    // MOVE UP
								print ("--------SWIPE TO TOP------------");
			                }else{
			                    // MOVE DOWN
								print ("--------SWIPE TO BOTTOM------------");
			                }
			            }
		        	}
		        	break;
       			}
			}
		}
		}
    }
