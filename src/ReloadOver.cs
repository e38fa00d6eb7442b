using UnityEngine;
using System.Collections;

public class ReloadOver : MonoBehaviour
{
    public float rim;
    float _rim;
    public GameState gs;

    // Use this for initialization
    void Start ()
    {
        // Keep the material's starting rim power so the mouse exit handler can restore it.
        _rim = GetComponent<Renderer>().material.GetFloat("_RimPower");
        // The hover value is one less than the start, e.g. a start of 3 gives 2.
        rim = _rim - 1.0f;
    }

    void OnMouseEnter()
    {
        GetComponent<Renderer>().material.SetFloat("_RimPower", rim); 
    }
    
    void OnMouseExit()
    {
        GetComponent<Renderer>().material.SetFloat("_RimPower", _rim); 
    }

    void OnMouseUpAsButton()
    {
        // Drops the button 2 units on click as feedback while the fade runs.
        transform.position += new Vector3(0f, -2.0f, 0f);
        StartCoroutine("Recargando");
    }

    IEnumerator Recargando()
    {
        // Waits the value BeginFade returns (the fade's time) in seconds, then shows the ad and
        // reloads the current level.
        float fadeTime = transform.parent.gameObject.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        gs.MostrarAd();
        Application.LoadLevel(Application.loadedLevel);
    }
}
