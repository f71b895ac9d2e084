/*
 * Turns pointer events into clicks and animator cues. A press counts as a click only if the
 * pointer goes down on the button and comes up without leaving it, and a click raises the Actiavte
 * event. Enter, exit, down and up each cross-fade to an Animator state named by a virtual
 * property. The base names are empty, so no animation plays until a subclass supplies one, and
 * Awake makes sure an EventSystem exists before cross-fading to "Initialize".
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class BasicButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public event Activate Actiavte;
        /// <summary>
        /// The page this button belongs to; pop buttons cast it to PopPage.
        /// </summary>
        public UI_BasicPage UI_Parents;
        /// <summary>
        /// Adds a CanvasGroup on first read if one is missing.
        /// </summary>
        public CanvasGroup CanvasGroup
        {
            get
            {
                if (GetComponent<CanvasGroup>() == null)
                    gameObject.AddComponent<CanvasGroup>();
                return GetComponent<CanvasGroup>();
            }
        }
        public virtual void EventSystemInitialize()
        {
            // Creates an EventSystem with a standalone input module only when none is present; the
            // 10-pixel drag threshold keeps small movements during a press from starting a drag.
            if (!FindObjectOfType<EventSystem>())
            {
                GameObject es = new("EventSystem");
                es.AddComponent<EventSystem>().pixelDragThreshold = 10;
                es.AddComponent<StandaloneInputModule>();
            }
        }
        public float DownTime;
        public bool SelectObejct;
        /// <summary>
        /// Reading this property adds an Animator if the object has none, so even the cross-fade in
        /// Awake attaches one.
        /// </summary>
        protected Animator animator
        {
            get
            {
                if (GetComponent<Animator>() == null)
                    gameObject.AddComponent<Animator>();
                return GetComponent<Animator>();
            }
        }
        /// <summary>
        /// An empty name means no animation for that event; an override returns a state name, and
        /// the matching Fade property gives the cross-fade length.
        /// </summary>
        public virtual string EnterEvent
        {
            get
            {
                return "";
            }
        }
        public virtual float EnterEventFade
        {
            get
            {
                return 0.2f;
            }
        }
        public virtual string ExitEvent
        {
            get
            {
                return "";
            }
        }
        public virtual float ExitEventFade
        {
            get
            {
                return 0.2f;
            }
        }
        public virtual string UpEvent
        {
            get
            {
                return "";
            }
        }
        public virtual float UpEventFade
        {
            get
            {
                return 0.2f;
            }
        }
        public virtual string DownEvent
        {
            get
            {
                return "";
            }
        }
        public float DownEventFade
        {
            get
            {
                return 0.2f;
            }
        }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Set when a drag begins on this button.
            SelectObejct = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
        protected bool MouseDown;
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            MouseDown = true;
            if (DownEvent != "")
                animator.CrossFade(DownEvent, DownEventFade);
        }
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (EnterEvent != "")
                animator.CrossFade(EnterEvent, EnterEventFade);
        }
        public virtual void OnPointerExit(PointerEventData eventData)
        {
            // Leaving the button cancels the pending press, so the pointer-up that Unity still
            // sends to the pressed object raises no click.
            if (MouseDown)
            {
                MouseDown = false;
            }
            if (ExitEvent != "")
                animator.CrossFade(ExitEvent, ExitEventFade);
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (MouseDown)
            {
                MouseDown = false;
                // Click runs before the up animation, and only for a press that began on this
                // button.
                Click(eventData);
                if (UpEvent != "")
                    animator.CrossFade(UpEvent, UpEventFade);
            }
        }
        public virtual void Click(PointerEventData eventData)
        {
            // Subscribers are invoked only when at least one is attached; a button without any
            // does nothing on click.
            if (Actiavte!= null)
            {
                Actiavte();
            }
        }
        public void Awake()
        {
            EventSystemInitialize();
            animator.CrossFade("Initialize", 0.1f);
        }
    }
}
