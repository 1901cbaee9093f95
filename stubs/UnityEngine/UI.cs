// Stand-in for the Unity engine: UnityEngine.UI graphics (colour only, nothing drawn),
// UnityEngine.EventSystems.UIBehaviour and AOT.MonoPInvokeCallbackAttribute.
using System;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // Nothing is drawn here, so every fade ends at once: the colour becomes the target
        // (its alpha only when useAlpha, as Unity's fade leaves alpha alone otherwise).
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            Color target = targetColor;
            if (!useAlpha)
                target.a = m_Color.a;
            color = target;
        }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
