using UnityEngine;

/// <summary>
/// Sits in the splash scene and copies its clips into statics, so the menu and the game can play them.
/// </summary>
public class AudioManagerScript : MonoBehaviour {

    public AudioClip mainMenuBackgroundSound;
    public AudioClip inGameBackgroundSound;
    public AudioClip blockCollisionSound;
    public AudioClip blockDestroySound;
    public AudioClip buttonClickSound;

    public static AudioClip MMBGS;
    public static AudioClip IGBGS;
    public static AudioClip BCS;
    public static AudioClip BDS;
    static AudioClip buttonClickSoundStatic;

    void Awake()
    {
        MMBGS = mainMenuBackgroundSound;
        IGBGS = inGameBackgroundSound;
        BCS = blockCollisionSound;
        BDS = blockDestroySound;
        buttonClickSoundStatic = buttonClickSound;
    }

    public static void PlayButtonClickSound(Vector3 position)
    {
        AudioSource.PlayClipAtPoint(buttonClickSoundStatic, position);
    }
}
