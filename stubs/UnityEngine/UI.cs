// Stand-in for Unity's UI: not Unity. Nothing is drawn; the host reads the texts and presses the buttons.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) { calls += call; }
        public void Invoke() { if (calls != null) calls(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        float current = 1;
        public UnityEvent onValueChanged = new UnityEvent();

        /// <summary>A change raises onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke();
            }
        }
    }
}
