/*
 * Makes the settled tower sway around a pivot, more strongly the worse it was built. Between zero
 * crossings the angle is pulled back by an acceleration of -angle × accelerationMultiplier. At
 * each crossing the speed is reset to zeroAngleVelocity in its current direction, and the pull is
 * set to 0.8 × that speed.
 */
using UnityEngine;

public class UnstabilityControlScript : MonoBehaviour {

    public float angle;
    public float zeroAngleVelocity = 0;
    float acceleration;
    float velocity;
    
    float accToVelRatio = 0.8f;
    float velocityMultiplier = 2;
    float accelerationMultiplier = 1;

    public static float badlyBuilt =0;
    public static float singleSidedness =0;

    float rotatePoint_x = 1000;
    float previousAngle;


	// Use this for initialization
	void Start () {
        badlyBuilt = 0;
        singleSidedness = 0;
        zeroAngleVelocity = 0;
        velocity = zeroAngleVelocity;
    }
	
	void FixedUpdate () {
        // A badlyBuilt of 0.3 gives 0.3 × 2 / 1.5 = 0.4 degrees per second and a pull of 0.32,
        // while 0 leaves the tower still.
        zeroAngleVelocity = badlyBuilt * velocityMultiplier / 1.5f;
        if ((GameControllerScript.gamePaused == false ) && (GetComponent<BlockScript>().state==3))
        { 
            // 1000 marks an unset pivot; the first settled step fixes it at this object's x.
            if (rotatePoint_x > 999)
        { rotatePoint_x = transform.position.x;}

		
		
                if (previousAngle * angle <= 0)
                {
                    if (velocity >= 0)
                    {
                        velocity = zeroAngleVelocity;
                    }
                    else
                    {
                        velocity =- zeroAngleVelocity;
                    }
                    accelerationMultiplier = zeroAngleVelocity * accToVelRatio;
                }
                
                acceleration = -angle * accelerationMultiplier;
                velocity += acceleration * Time.fixedDeltaTime;
                previousAngle = angle;
                
                angle = velocity * Time.fixedDeltaTime + angle;
                
                transform.RotateAround(new Vector3(rotatePoint_x, -0.87f,0) , Vector3.forward, velocity * Time.fixedDeltaTime);
		}
    }
}
