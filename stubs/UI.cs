// Stand-in for Unity's UI, events and event system: Text, Image, Button, Toggle, ScrollRect,
// UnityEvent and UnityAction, IPointerDownHandler and PointerEventData. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private List<Delegate> _calls = new List<Delegate>();

        protected void Add(Delegate call) => _calls.Add(call);

        protected IEnumerable<T> Calls<T>() => _calls.OfType<T>().ToList();

        /// <summary>A clone's event keeps the calls on the cloned objects' methods; other listeners are dropped.</summary>
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var clone = (UnityEventBase)MemberwiseClone();
            // Unity copies only listeners set up in the editor and drops every one added by
            // AddListener, whereas here added listeners on cloned objects survive, re-pointed at
            // the clones.
            clone._calls = _calls.Where(c => c.Target is Object o && map.ContainsKey(o))
                .Select(c => Delegate.CreateDelegate(c.GetType(), map[(Object)c.Target], c.Method)).ToList();
            return clone;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void Invoke()
        {
            foreach (var call in Calls<UnityAction>()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in Calls<UnityAction<T0>>()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }

        public bool raycastTarget { get; set; } = true;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>A click reaches the control only while it is interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        private bool _isOn = true;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) isOn = !isOn;
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
