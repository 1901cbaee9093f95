/*
 * Runs a tap hint widget through a timed cycle on top of BaseHint. StartHintBehaviour pops the
 * hint object in by scaling it from zero to its initial scale. iTween then calls DoHintIlde, which
 * plays the optional animation and starts the idle timer. When that timer finishes, HideHintObject
 * shrinks the object to zero and calls OnHintBehaviourEnded. StopHint and EndHint break the cycle
 * by hiding the object, restoring its scale and resetting the timer.
 */
using TelraTia.RuntimeComponents;
using UnityEngine;

public class TapHint : BaseHint
{
    [Header("VFX")]
    [SerializeField]
    protected GameObject m_HintObject;
    [SerializeField]
    protected Animation m_Animation;

    private Vector3 m_HintPosition;
    private bool m_OverrideHintPosition;

    [SerializeField]
    protected float m_ShowDuration = 1.0f;
    [SerializeField]
    protected float m_HideDuration = 1.0f;
    [SerializeField]
    protected float m_IdleDuration = 1.0f;

    protected Vector3 m_InitialHintScale = Vector3.one;

    private Timer m_IdleTimer = new Timer(0.0f);

    protected override void Awake()
    {
        if (m_HintObject != null)
        {
            m_HintObject.SetActive(false);
        }

        base.Awake();
    }

    protected override void Update()
    {
        base.Update();

        // The idle timer is ticked only here, so its m_OnDone callback (HideHintObject) fires only
        // while this component is updating.
        m_IdleTimer.Update();
    }

    public void StartHint(Vector3 hintPosition)
    {
        m_HintPosition = hintPosition;
        // The flag is never cleared, so after one positioned call, every later StartHint() also
        // moves the widget to the last position given.
        m_OverrideHintPosition = true;

        StartHint();
    }

    public override void StartHint()
    {
        // Stop any existing coroutines or tweens
        iTween.Stop(m_HintObject);
        m_IdleTimer.Reset();

        base.StartHint();
    }

    public override void StopHint()
    {
        // Make sure the widget is hidden
        m_HintObject.SetActive(false);
        m_HintObject.transform.localScale = m_InitialHintScale;

        // Stop any existing coroutines or tweens
        iTween.Stop(this.gameObject);
        m_IdleTimer.Reset();

        base.StopHint();
    }

    public override void EndHint()
    {
        // Reset widget
        m_HintObject.transform.localScale = m_InitialHintScale;
        m_HintObject.SetActive(false);

        // Stop any existing coroutines or tweens
        iTween.Stop(m_HintObject);
        m_IdleTimer.Reset();

        base.EndHint();
    }

    protected override void InitializeHint()
    {
        base.InitializeHint();

        // The scale is captured after base initialization and before any show tween sets it to
        // zero. It is the size the show tween grows to and the size StopHint and EndHint restore.
        m_InitialHintScale = m_HintObject.transform.localScale;
        m_IdleTimer.StartTime = m_IdleDuration;
        m_IdleTimer.m_OnDone = HideHintObject;
    }

    protected override void StartHintBehaviour()
    {
        base.StartHintBehaviour();

        ShowHintObject();
    }

    protected virtual void ShowHintObject()
    {
        if (m_OverrideHintPosition)
        {
            // Move the widget to the hint position
            m_HintObject.transform.position = m_HintPosition;
        }

        m_HintObject.transform.localScale = Vector3.zero;
        m_HintObject.SetActive(true);

        var args = new System.Collections.Hashtable();
        args.Add("scale", m_InitialHintScale);
        args.Add("time", m_ShowDuration);
        args.Add("oncompletetarget", gameObject);
        // iTween calls this method by its exact name on gameObject, so renaming DoHintIlde stops
        // the cycle after the show tween.
        args.Add("oncomplete", "DoHintIlde");
        args.Add("easetype", iTween.EaseType.easeOutBounce);
        args.Add("islocal", true);

        iTween.ScaleTo(m_HintObject, args);
    }

    protected virtual void DoHintIlde()
    {
        if (m_Animation != null)
        {
            m_Animation.Play();
        }

        // The timer runs for m_IdleDuration, set in InitializeHint, before HideHintObject starts
        // the shrink.
        m_IdleTimer.Start();
    }

    protected virtual void HideHintObject()
    {
        var args = new System.Collections.Hashtable();
        args.Add("scale", Vector3.zero);
        args.Add("time", m_HideDuration);
        args.Add("oncompletetarget", gameObject);
        // OnHintBehaviourEnded is likewise invoked by name, once the object reaches zero scale.
        args.Add("oncomplete", "OnHintBehaviourEnded");
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("islocal", true);

        iTween.ScaleTo(m_HintObject, args);
    }
}
