using UnityEngine;

/// <summary>
/// A pencil item in a machine's food rank, with its particle effect below it.
/// </summary>
public class PencilProxy : MonoBehaviour
{
    public ParticleSystem pencilParticle;

    private void Awake()
    {
        pencilParticle = GetComponentInChildren<ParticleSystem>(true);
    }
}
