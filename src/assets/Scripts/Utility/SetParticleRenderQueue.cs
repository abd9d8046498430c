/*
 * On Start, copies the inspector's renderQueue onto the ParticleRenderer's material, setting which
 * render queue its particles draw in.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleRenderer))]
public class SetParticleRenderQueue : MonoBehaviour
{
    public int renderQueue;
    void Start()
    {
        ParticleRenderer ps = GetComponent(typeof(ParticleRenderer)) as ParticleRenderer;
        ps.material.renderQueue = renderQueue;
    }
}
