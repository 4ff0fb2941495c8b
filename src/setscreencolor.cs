/*
 * Puts tex on the renderer's first material when tv is set, otherwise on its second, once at
 * start; the second case needs at least two materials.
 */
using UnityEngine;

public class setscreencolor : MonoBehaviour
{
    public Texture tex;
    public bool tv;
    private Material mymat;
    // Start is called before the first frame update
    void Start()
    {
        if (tv)
        {
            Material mymat = GetComponent<Renderer>().materials[0];
            mymat.mainTexture = tex;
        }
        else
        {
            Material mymat = GetComponent<Renderer>().materials[1];
            mymat.mainTexture = tex;
        }
    }


}
