using TelraTia.BelnoTra;
using UnityEngine;

/* Special UI thing. */
public class ShakeButtonEffect : BUIButtonEffect
{
    /* Cached variables. */

    /* Current local-space position before shake. */
    protected Vector3 m_InitialPosition;

    /* Current local-space position after shake. */
    protected Vector3 m_CurrentPosition;
    [Header("Horizontal Variables")]    
    [SerializeField] protected float m_HorizontalShakeDistance = 2.0f;
    [SerializeField] protected float m_HorizontalShakeMultiplier = 15.0f;

    /* Timer variables for horizontal shaking effect. */
    protected float m_HorizontalShakeTimer = 0.0f;  

    [Header("Vertical Variables")]
    [SerializeField] protected float m_VerticalShakeDistance = 2.0f;
    [SerializeField] protected float m_VerticalShakeMultiplier = 15.0f;

    /* Timer variables for vertical shaking effect. */
    protected float m_VerticalShakeTimer = 0.0f;

    /* When true, this object will shake. */
    private bool m_ShakeEnabled = false;

    /// <summary>
    /// Update stays off after Awake; the base effect turns it on while the button is selected.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_InitialPosition = transform.localPosition;

        // Disable update before any touches
        enabled = false;
    }

    private void Update() 
    {
        if (m_ShakeEnabled)
        {
            ShakeUpdate();
        }
    }
    
    protected override void OnButtonDeselected(IBUIButton button)
    {
        base.OnButtonDeselected(button);
        // Stopping also resets the timers and snaps back to m_InitialPosition.
        Shake(false);
    }

    protected override void OnButtonSelected(IBUIButton button)
    {
        base.OnButtonSelected(button);
        Shake(true);
    }

    /* Function will apply effect over time */
    private void ShakeUpdate()
    {
        // With multiplier 15 at 60 frames per second each frame adds 0.25 radians, so one full
        // swing takes about 25 frames, roughly 0.42 seconds.
        m_HorizontalShakeTimer += (Time.deltaTime * m_HorizontalShakeMultiplier) % (Mathf.PI * 2f);
        m_VerticalShakeTimer += (Time.deltaTime * m_VerticalShakeMultiplier) % (Mathf.PI * 2f);
        
        // Cosine on x and sine on y with equal multipliers and distances trace a circle of radius
        // 2 around the initial position.
        m_CurrentPosition.x = m_InitialPosition.x +  Mathf.Cos(m_HorizontalShakeTimer) * m_HorizontalShakeDistance;
        m_CurrentPosition.y = m_InitialPosition.y +  Mathf.Sin(m_VerticalShakeTimer) * m_VerticalShakeDistance;
        m_CurrentPosition.z = m_InitialPosition.z;

        transform.localPosition = m_CurrentPosition;
    }

    /* Will enable shake and shake effect */
    private void Shake(bool enable)
    {
        m_ShakeEnabled = enable;

        // Zeroed timers make the next shake start at cos(0) = 1, offset by the full horizontal
        // distance on x and by zero on y.
        if (!m_ShakeEnabled)
        {
            m_HorizontalShakeTimer = 0.0f;
            m_VerticalShakeTimer = 0.0f;
            transform.localPosition = m_InitialPosition;
        }
    }
}
