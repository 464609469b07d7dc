/*
 * Moves each SKY tile that touches this trigger up by amountYtoAdd; lastCol keeps repeated stay
 * calls for the same tile from moving it again.
 */
using UnityEngine;

public class SkyDraggerScript : MonoBehaviour {

    public GameObject sampleCollider;

    public int numberOfSkies = 5;
    float amountYtoAdd = 6.78f;
    Collider2D lastCol;
    
    void OnTriggerStay2D(Collider2D col)
    {
        if ((col.transform.tag == "SKY") && (lastCol != col))
        {
            col.transform.Translate(0,amountYtoAdd,0);
            lastCol = col;
        }
   		
    }

}
