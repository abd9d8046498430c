/*
 * Component that needs a Renderer and exposes a render queue value, 3000 by default, plus a
 * refresh flag.
 */
using UnityEngine;

[RequireComponent(typeof (Renderer))]
public class SetMaterialRenderQueue : MonoBehaviour
{
    public int renderQueue = 3000;
    public bool refresh = false;
    void Start()
    {
    }

    void Update()
    {
    }
}
