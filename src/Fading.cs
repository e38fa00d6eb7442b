/*
 * Draws a full-screen texture on every GUI pass, with its alpha moving toward 0 or 1 at fadeSpeed
 * per second. BeginFade sets that direction, and each level load starts a fade-in.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;

    int drawDepth = -1000;
    int fadeDir = -1;
    float alpha = 1.0f;

    void OnGUI()
    {
        // Alpha starts at 1, so the scene starts covered. At fadeSpeed 0.8, a full fade takes 1 /
        // 0.8 = 1.25 seconds, and Clamp01 holds alpha at the end.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);
        
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        // The low depth draws this texture over other OnGUI output.
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade(int direction)
    { 
        fadeDir = direction;
        // The return value is the time a full fade takes, in seconds.
        return (1 / fadeSpeed);
    }

    void OnLevelWasLoaded(int lvl)
    {
        // A direction of -1 lowers alpha, which uncovers the newly loaded scene.
        BeginFade(-1);
    }
}
