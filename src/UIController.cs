/*
 * Shows and hides a UI object through its Animator, using the bool "Is Show" and the trigger
 * "Play", or through coroutines when the Animator has no controller. Show and Hide can take a
 * callback, which is stored in a private event and cleared once ShowRoutine or HideRoutine invokes
 * it. ShowAsync and HideAsync wrap this in a TransitionWaiter that a coroutine can yield on until
 * that callback runs. Enabling the object steps the Animator and, if showOnAwake is set, calls
 * Show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class UIController : MonoBehaviour {

    /// <summary>
    /// Chosen by HideRoutine after a hide; None leaves the object active.
    /// </summary>
    public enum HideAction
    {
        None, 
        Disable,
        Destory
    }

    public bool showOnAwake = true;
    public HideAction onHideAction = HideAction.Disable;
    public GameObject       canShop;
    
    /// <summary>
    /// Caches the required Animator on first access.
    /// </summary>
    public Animator TransitionAnimator
    {
        get
        {
            if (m_Animator == null)
            {
                m_Animator = GetComponent<Animator>();
            }
            return m_Animator;
        }
    }
    
    [SerializeField]
    private UnityEvent      m_OnShow      = new UnityEvent();
    [SerializeField]
    private UnityEvent      m_OnWillHide  = new UnityEvent();
    [SerializeField]
    private UnityEvent      m_OnHide      = new UnityEvent();
    public UnityEvent OnShow
    {
        get
        {
            return m_OnShow;
        }
        private set
        {
            m_OnShow = value;
        }
    }

    public UnityEvent OnWillHide
    {
        get
        {
            return m_OnWillHide;
        }
        private set
        {
            m_OnWillHide = value;
        }
    }

    public UnityEvent OnHide
    {
        get
        {
            return m_OnHide;
        }
        private set
        {
            m_OnHide = value;
        }
    }

    virtual protected void StartShowCoroutine()
    {
        StartCoroutine(ShowRoutine());
    }

    virtual protected void StartHideCoroutine()
    {
        StartCoroutine(HideRoutine());
    }

    virtual protected void OnEnable()
    {
        // Steps the Animator by zero time before Show reads its parameters.
        TransitionAnimator.Update(0);
        if (showOnAwake)
        {
            Show();
        }
    }

    private Animator m_Animator;
    /// <summary>
    /// True only when a controller is assigned and initialized; when false, CanTransitionToSelf is
    /// true and IsTransitioning is false.
    /// </summary>
    private bool HasAnimator
    {
        get
        {
            return TransitionAnimator.runtimeAnimatorController != null && TransitionAnimator.isInitialized;
        }
    }

    private bool CanTransitionToSelf
    {
        get
        {
            if (!HasAnimator) return true;
            return TransitionAnimator.GetBool("Can Transition To Self");
        }
    }

    public bool IsShown
    {
        get
        {
            // Without a controller, the object's own active flag stands for the shown state; an
            // uninitialized Animator counts as hidden.
            if (TransitionAnimator.runtimeAnimatorController == null)
                return gameObject.activeSelf;

            if (!TransitionAnimator.isInitialized)
                return false;

            return TransitionAnimator.GetBool("Is Show");
        }
        // Without a controller, runs the show or hide coroutine; otherwise sets "Is Show" and
        // fires "Play" for the Animator to transition.
        private set
        {
            if (TransitionAnimator.runtimeAnimatorController == null)
            {
                if (value)
                {
                    StartShowCoroutine();
                }
                else
                {
                    StartHideCoroutine();
                }
                return;
            }

            TransitionAnimator.SetBool("Is Show", value);
            TransitionAnimator.SetTrigger("Play");
        }
    }

    public virtual void Show()
    {
        // If the Animator forbids re-entering its state and the UI is already shown, only
        // ShowRoutine reruns, so pending callbacks fire, unless a Show or Hide clip is still
        // playing.
        if (!CanTransitionToSelf && IsShown)
        {
            if (!IsTransitioning)
            {
                StartShowCoroutine();
            }
            return;
        }

        this.gameObject.SetActive(true);
        IsShown = true;
    }

    public void Show(UnityAction callback)
    {
        // A null callback is ignored; others run at most once, since ShowRoutine clears the
        // listeners after invoking them.
        if (callback != null)
        {
            m_ShowCallbacks.AddListener(callback);
        }
        Show();
    }

    private UnityEvent m_ShowCallbacks = new UnityEvent();

    public TransitionWaiter ShowAsync()
    {
        return new TransitionWaiter(this, true);
    }

    public virtual void Hide()
    {
        // Fires before any state check, so it runs even when no hide follows.
        OnWillHide.Invoke();

        // With no controller, CanTransitionToSelf is true, so the setter starts HideRoutine.
        if (CanTransitionToSelf || IsShown)
        {
            IsShown = false;
            return;
        }

        // Reached only when self-transitions are off and the UI is not shown; runs HideRoutine
        // directly so callbacks still fire.
        if (!IsTransitioning)
        {
            StartHideCoroutine();
        }
    }

    public void Hide(UnityAction callback)
    {
        if (callback != null)
        {
            m_HideCallbacks.AddListener(callback);
        }
        this.Hide();
    }

    private UnityEvent m_HideCallbacks = new UnityEvent();

    public bool IsTransitioning
    {
        get
        {
            if (!HasAnimator)
                return false;

            AnimatorStateInfo stateInfo = TransitionAnimator.GetCurrentAnimatorStateInfo(0);
            // For example, normalizedTime 0.4 in state "Hide" means the clip is 40% through, so
            // this returns true.
            return (stateInfo.IsName("Show") || stateInfo.IsName("Hide")) && stateInfo.normalizedTime < 1f;
        }
    }

    public TransitionWaiter HideAsync()
    {
        return new TransitionWaiter(this, false);
    }

    /// <summary>
    /// The constructor starts the transition; keepWaiting stays true until the registered callback
    /// sets done.
    /// </summary>
    public class TransitionWaiter : CustomYieldInstruction
	{
        private UIController owner;
        private string ownerName;
        private bool done;

        public TransitionWaiter(UIController controller, bool show)
        {
            owner = controller;
            // Read while the controller is alive, so the exception message can still name it
            // later.
            ownerName = controller.ToString();
            if (show)
            {
                controller.Show(OnTransitionDone);
            }
            else
            {
                controller.Hide(OnTransitionDone);
            }
        }

        public override bool keepWaiting
        {
            get
            {
                if (done)
                {
                    return false;
                }
                // Unity's == treats a destroyed component as null, so a destroyed owner throws
                // rather than waiting.
                if (owner == null)
                {
                    throw new Exception(ownerName + " is be destroy, you can't keep waiting.");
                }
                return !done;
            }
        }

        private void OnTransitionDone()
        {
            done = true;
        }
	}

    IEnumerator HideRoutine()
    {
        yield return new WaitForEndOfFrame();

        // Deactivates or destroys only without an Animator or once it reports not shown; the
        // events below fire in either case.
        if (!HasAnimator || !IsShown)
        {
            switch (onHideAction)
            {
                case HideAction.Disable:
                    gameObject.SetActive(false);
                    break;
                case HideAction.Destory:
                    Destroy(gameObject);
                    break;
            }
        }

        OnHide.Invoke();
        m_HideCallbacks.Invoke();
        m_HideCallbacks.RemoveAllListeners();
    }

    IEnumerator ShowRoutine()
    {
        // Real-time wait, unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.02f);

        OnShow.Invoke();

        m_ShowCallbacks.Invoke();
        m_ShowCallbacks.RemoveAllListeners();
    }

}
