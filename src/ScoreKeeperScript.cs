/*
 * Counts the shown score up toward the static score one physics step at a time and shows the
 * number of built blocks; Start resets both counters for a new game.
 */
using UnityEngine;

public class ScoreKeeperScript : MonoBehaviour {


    public static int score;
    int scoreShowValue;
    public UnityEngine.UI.Text showBlockCountText;
    int toBeUpadatedAmount;

    void Start ()
    {
        score = 0;
        scoreShowValue = 0;
 		GameControllerScript.numberOfBuiltBlocks = 0;
        GetComponent<UnityEngine.UI.Text>().text = scoreShowValue.ToString();
		showBlockCountText.text = GameControllerScript.numberOfBuiltBlocks.ToString() ;
    }

    void FixedUpdate()
    {
        if (scoreShowValue != score)
        {  
            toBeUpadatedAmount = score - scoreShowValue;

            // The step depends on the gap: above 70 it is 50, above 15 it is 10, otherwise 1, so
            // going from 0 to 250 takes four steps of 50, four of 10 and ten of 1.
            if (toBeUpadatedAmount > 70)
            {
                scoreShowValue = scoreShowValue + 50;
            }
            else if (toBeUpadatedAmount > 15)
            { scoreShowValue = scoreShowValue + 10; }
            else if (toBeUpadatedAmount!=0)
            { scoreShowValue++; }

            GetComponent<UnityEngine.UI.Text>().text = scoreShowValue.ToString();
        }
        // Outside the count-up, so a block that scores nothing is still counted.
		showBlockCountText.text = GameControllerScript.numberOfBuiltBlocks.ToString() ;
            
    }
}
