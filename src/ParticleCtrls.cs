using UnityEngine;

/// <summary>
/// Size of the particle systems of an effect (1 as made). Setting ParticleScale
/// scales every particle system under it by the change.
/// </summary>
public class ParticleCtrls : MonoBehaviour
{
    private float particleScale = 1f;

    public float ParticleScale
    {
        get { return particleScale; }
        set
        {
            if (particleScale != 0)
            {
                foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
                {
                    particle.transform.localScale = particle.transform.localScale * (value / particleScale);
                }
            }
            particleScale = value;
        }
    }
}
