// Stand-in for Unity's UI (UnityEngine.UI): Graphic, Text, Image, RawImage and Button with its
// onClick listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>False where the button or a parent CanvasGroup is not interactable.</summary>
        public bool IsInteractable()
        {
            // Every CanvasGroup up to the root is checked here, since this stub has no
            // ignoreParentGroups; in Unity a group with that flag set stops the search at that
            // group.
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) return false;
            return interactable;
        }

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            public void Invoke()
            {
                foreach (Action call in listeners) call();
            }
        }
    }
}
