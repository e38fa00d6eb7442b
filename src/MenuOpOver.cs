/*
 * Makes a TextMesh act as a menu button: hovering sets the lighter color, leaving restores the
 * color it had at start, and a click passes this object's name to the MenuSelection on the
 * MenuControl object.
 */
using UnityEngine;

public class MenuOpOver : MonoBehaviour
{
    public Color lighter = new Color(0.47f, 0.47f, 0.47f, 1.0f);
    public Color normal;
    TextMesh tMesh;
    MenuSelection ms;

    // Use this for initialization
    void Start()
    {
        tMesh = GetComponent<TextMesh>();
        normal = tMesh.color;
        ms = GameObject.FindGameObjectWithTag("MenuControl").GetComponent<MenuSelection>();
    }

    void OnMouseEnter()
    {
        tMesh.color = lighter;
    }

    void OnMouseExit()
    {
        tMesh.color = normal;
    }

    void OnMouseUpAsButton()
    {
        ms.Clicked(name);
    }
}
