// Stand-in for iTween (global class). Only what TapHint calls: ScaleTo(GameObject, Hashtable),
// Stop(GameObject) and EaseType.
//
// ScaleTo adds an iTween component to the target. Its Update (run by the engine only while the
// target is active) tweens localScale from the value at its first update; at the end it sets the
// exact scale, removes itself and sends "oncomplete" to "oncompletetarget". Several ScaleTo calls
// on one object simply run side by side.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce,
        easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, elastic,
        easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    private Vector3 m_From;
    private Vector3 m_To;
    private float m_Time = 1f;
    private float m_Elapsed;
    private DG.Tweening.Ease m_Ease;
    private GameObject m_CompleteTarget;
    private string m_OnComplete;
    private bool m_Started;
    private bool m_Stopped;

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_To = (Vector3)args["scale"];
        if (args.ContainsKey("time"))
            tween.m_Time = System.Convert.ToSingle(args["time"]);
        tween.m_CompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        tween.m_OnComplete = args["oncomplete"] as string;

        EaseType easeType = EaseType.easeOutExpo;
        object ease = args["easetype"];
        if (ease is EaseType)
            easeType = (EaseType)ease;
        else if (ease is string)
            System.Enum.TryParse((string)ease, true, out easeType);
        tween.m_Ease = ToCurve(easeType);
        // "islocal" is ignored: ScaleTo always tweens localScale.
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            // Destroy is deferred to the frame end, so the flag keeps it from running until then.
            tween.m_Stopped = true;
            Destroy(tween);
        }
    }

    // The curves are shared with the DOTween stand-in where the names match (easeOutBounce ->
    // OutBounce, ...). spring, bounce, elastic and punch fall back to linear.
    private static DG.Tweening.Ease ToCurve(EaseType easeType)
    {
        DG.Tweening.Ease ease;
        string name = easeType.ToString();
        if (name.StartsWith("ease") && System.Enum.TryParse(name.Substring(4), out ease))
            return ease;
        return DG.Tweening.Ease.Linear;
    }

    void Update()
    {
        if (m_Stopped)
            return;
        if (!m_Started)
        {
            m_From = transform.localScale;
            m_Started = true;
        }

        m_Elapsed += Time.deltaTime;
        if (m_Elapsed < m_Time)
        {
            transform.localScale = DG.Tweening.EaseCurves.Lerp(m_From, m_To, DG.Tweening.EaseCurves.Evaluate(m_Ease, m_Elapsed / m_Time));
            return;
        }

        transform.localScale = m_To;
        m_Stopped = true;
        Destroy(this);
        if (m_CompleteTarget != null && !string.IsNullOrEmpty(m_OnComplete))
            m_CompleteTarget.SendMessage(m_OnComplete, SendMessageOptions.DontRequireReceiver);
    }
}
