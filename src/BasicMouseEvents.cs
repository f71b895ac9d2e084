//Manage mouse interactive. Use this script by inheriting.


using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base class for pointer-driven objects. Subclasses override the event name properties to pick
/// Animator states, and override Click to act on a completed press.
/// </summary>
public class BasicMouseEvents : MonoBehaviour,IPointerDownHandler,IEventSystemHandler,IPointerUpHandler,IBeginDragHandler,IDragHandler,IEndDragHandler, IPointerEnterHandler, IPointerExitHandler 
{
    public float DownTime;
    public bool SelectObejct;

    protected bool MouseDown;

    #region EVENT SYSTEM INIT
    /// <summary>
    /// Creates an EventSystem with a StandaloneInputModule only when the scene has none, so pointer
    /// callbacks can fire. Drags begin only after 10 pixels of movement.
    /// </summary>
    public virtual void EventSystemInitialize()
    {
        var eventSystem = GameObject.FindObjectOfType<EventSystem>();
        if (!eventSystem)
        {
            GameObject UIsystem = new GameObject("EventSystem");
            var event_system = UIsystem.AddComponent<EventSystem>();
            event_system.pixelDragThreshold = 10;
            UIsystem.AddComponent<StandaloneInputModule>();
        }
    }
    #endregion  

    #region EVENT
    /// <summary>
    /// An empty state name means no crossfade for that event. The paired value is passed to
    /// Animator.CrossFade as the transition duration.
    /// </summary>
    public virtual string EnterEvent => "";
    public virtual float EnterEventFade => .2f;
    public virtual string ExitEvent => "";
    public virtual float ExitEventFade => .2f;
    public virtual string UpEvent => "";
    public virtual float UpEventFade => .2f;
    public virtual string DownEvent => "";
    public float DownEventFade => 0.2f;
    #endregion

    /// <summary>
    /// Adds an Animator on first use if the object lacks one, so callers always get a component.
    /// </summary>
    protected Animator animator{ get{
            if (!GetComponent<Animator>()) { gameObject.AddComponent<Animator>(); }
            return GetComponent<Animator>();
        } }
    #region Virtual Method
    #region EVENT SYSTEM DRAG
    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        SelectObejct = true;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
    #endregion
    #region EVENT SYSTEM CLICK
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

    /// <summary>
    /// Clearing MouseDown here means a press that leaves the object does not reach Click on
    /// release.
    /// </summary>
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (MouseDown)
        {
            MouseDown = false;
        }
        if (ExitEvent != "")
            animator.CrossFade(ExitEvent, ExitEventFade);
    }

    /// <summary>
    /// Click and the up animation happen only for a press that began on this object and stayed over
    /// it.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (MouseDown)
        {
            MouseDown = false;
            Click(eventData);
            if (UpEvent != "")
                animator.CrossFade(UpEvent, UpEventFade);
        }
    }

    public virtual void Click(PointerEventData eventData)
    {

    }
    #endregion
    #endregion

    #region START AND REGISTER

    /// <summary>
    /// Ensures an EventSystem exists, then crossfades to a state named Initialize, adding an
    /// Animator if needed.
    /// </summary>
    public void Awake()
    {
        EventSystemInitialize();
        animator.CrossFade("Initialize", 0.1f);
    }
    #endregion
}
