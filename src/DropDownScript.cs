using UnityEngine;

/// <summary>
/// Slides a menu down into view or up out of it, as GameControllerScript does for the pause menu.
/// </summary>
public class DropDownScript : MonoBehaviour {

    public bool goingDown;
    public bool goingUp;
    public float downPosition;
    public float upPosition;
    public float speed = 4;

    void FixedUpdate()
    {
        if (goingDown)
        {
            if (transform.localPosition.y > downPosition)
            {
                transform.Translate(0, -speed * Time.fixedDeltaTime, 0);
            }
            else
            {
                goingDown = false;
            }
        }

        if (goingUp)
        {
            if (transform.localPosition.y < upPosition)
            {
                transform.Translate(0, speed * Time.fixedDeltaTime, 0);
            }
            else
            {
                goingUp = false;
            }
        }
    }
}
