/*
 * A single shared particle emitter that is created on first use and scrolls left at the sequence
 * speed each frame. It adds up how far it has moved, and `EmitParticles` adds that distance back
 * onto each shard's x. Once the emitter is past -30000 and no particles remain, `LateUpdate` moves
 * it back to the origin and clears the offset.
 */
using UnityEngine;

public class EnergonParticleEmitter : MonoBehaviour
{
    protected const string SMALL_EXPLOSION_PREFAB_PATH = "Prefabs/Game/EnergonExplosions/SmallEnergonExplosion";
    protected const float MIN_POSITION = -30000f;
    protected static EnergonParticleEmitter m_Instance = null;

    [SerializeField]
    private ParticleSystem m_ParticleSystem;

    #region environment interaction

    public static EnergonParticleEmitter Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // The first access loads the prefab and clones it. Later accesses return that same
                // clone until Unity destroys it.
                m_Instance = Instantiate<EnergonParticleEmitter>(Resources.Load<EnergonParticleEmitter>(EnergonParticleEmitter.SMALL_EXPLOSION_PREFAB_PATH));
                m_Instance.transform.parent = FlowManager.Instance.CurrentView.gameObject.transform;
            }

            return EnergonParticleEmitter.m_Instance;
        }
    } 

    #endregion

    #region offset emitter logic
    private float m_EmitOffsetX = 0f;

    /// <summary>
    /// update logic have to be here because the animation on obstacle is starting too late or too soon depending on where it is spawned
    /// </summary>
    void Update()
    {
        if (SequenceController.Instance.SpeedMultiplier > 0f)
        {
            // Example: BaseSpeed 10, multiplier 2 and deltaTime 0.02 move the emitter 0.4 to the
            // left.
            float moveDistance = SequenceController.Instance.BaseSpeed * SequenceController.Instance.SpeedMultiplier * Time.deltaTime;

            transform.position -= new Vector3(moveDistance, 0f, 0f);

            m_EmitOffsetX += moveDistance;
        }
    }

    void LateUpdate()
    {
        // The reset waits until no particles are alive, so live particles never jump.
        if (transform.position.x < EnergonParticleEmitter.MIN_POSITION && !m_ParticleSystem.IsAlive())
        {
            transform.position = new Vector3(0f, 0f, 0f);
            m_EmitOffsetX = 0f;
        }
    }
 
    public void EmitParticles(Vector3 shardPosition)
    {
        ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
        // Example: with offset 0.4 and shard x 5, particles emit at x 5.4.
        emitParams.position = new Vector3(shardPosition.x + m_EmitOffsetX, shardPosition.y, shardPosition.z);
        emitParams.applyShapeToPosition = true;

        // Each call emits a fixed burst of 25 particles.
        m_ParticleSystem.Emit(emitParams, 25);
    } 
    #endregion
}
