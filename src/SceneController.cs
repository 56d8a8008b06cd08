/*
 * Tracks the scene's open popups through event bus notifications, closes the newest active one
 * when Escape is pressed, and runs asynchronous scene loads behind a loading popup. Show and hide
 * events keep the popup list newest-first, so Update closes only the first active entry and
 * otherwise calls a hook that subclasses can override. LoadScene holds back scene activation and
 * starts a coroutine that reports progress, waits out pauses and the popup's minimum time, and
 * then lets the new scene activate. Escape is ignored while that coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using ZALDATO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public LoadingPopup loadingPopupPrefab;
    private AsyncOperation _asyn;
    private LoadingPopup _loadingPopup;
    private bool _done;
    [SerializeField]
    public List<GameObject> popups;
    public bool disableBack;
    protected bool IsPaused;

    protected virtual void Awake()
    {
        // Subscribing here and unsubscribing in OnDestroy ties both handlers to this object's
        // lifetime.
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnNewPopupShow, PushPopupOnTop);
        LazySingleton<EventBus>.Instance.Subscribe(GameEvent.OnNewPopupHide, RemovePopupOnHide);
    }
    protected virtual void OnDestroy()
    {
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnNewPopupShow, PushPopupOnTop);
        LazySingleton<EventBus>.Instance.Unsubscribe(GameEvent.OnNewPopupHide, RemovePopupOnHide);
    }

    protected virtual void PushPopupOnTop(object param)
    {
        var obj = (GameObject)param;
        if (obj != null)
        {
            // Inserting at index 0 keeps the newest popup first, which is the order Update
            // searches.
            popups.Insert(0, obj);
        }
    }
    
    protected virtual void RemovePopupOnHide(object param)
    {
        var obj = (GameObject)param;
        if (obj != null)
        {
            popups.Remove(obj);
        }
    }
    
    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(_done || disableBack)
                return;
            
            var hadAPopupShowing = false;
            // Inactive entries are skipped. With popups [B, A] and B inactive, Escape closes A.
            // Only one popup closes per key press.
            foreach (var pop in popups)
            {
                if (!pop.activeInHierarchy) 
                    continue;
                
                var ctrl = pop.GetComponent<UIController>();
                // Objects with a UIController close through its Hide; any other object is just
                // deactivated.
                if (ctrl)
                    ctrl.Hide();
                else pop.SetActive(false);
                hadAPopupShowing = true;
                break;
            }
            if(!hadAPopupShowing)
                OnEscapeWithoutPopups();
        }
    }

    protected virtual void OnEscapeWithoutPopups()
    {
    }

    IEnumerator MoveFromLoading()
    {
        _done = true;
        // Unity stops reporting progress at 0.9 while activation is held back, so the loop waits
        // for 0.9 rather than 1.
        while (_asyn.progress < 0.9f)
        {
            if(IsPaused)
                yield return new WaitUntil(() => !IsPaused);
            
            _loadingPopup.UpdateProgress(_asyn.progress);
            yield return null;
        }
        if(IsPaused)
            yield return new WaitUntil(() => !IsPaused);
        
        // Keeps the loading popup on screen for at least its minimum time, even when the load
        // finishes quickly.
        yield return new WaitUntil(() => _loadingPopup.IsMinTimeReached);
        _done = false;
        _asyn.allowSceneActivation = true;
    }

    public bool allowNotify = true;
    
    [SubclassSelector(typeof(ScreenType))]
    public virtual void QuickGoToScreen(int screenId)
    {
        // Takes an int so it can be called with a plain number, and always passes no effect.
        QuickGoToScreen((ScreenType)screenId, false);
    }
    
    public virtual void QuickGoToScreen(ScreenType toScreen, bool effect)
    {
        if (toScreen == ScreenType.None) return;
        PlayerProgress.QuickViewState = toScreen;
        LoadScene("Menu");
    }
    
    public void LoadScene(string screen)
    {
        // Only the first call starts a load, because _asyn is never cleared here.
        if (_asyn != null)
            return;
        
        _asyn = SceneManager.LoadSceneAsync(screen);
        // Holding activation lets MoveFromLoading decide when the new scene replaces this one.
        _asyn.allowSceneActivation = false;
        _loadingPopup = Instantiate(loadingPopupPrefab);
        StartCoroutine(MoveFromLoading());
        
        if (ZALDATOScripts.THIS != null)
            ZALDATOScripts.THIS.HideBanner();
    }
    
    public void UnloadScene()
    {
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
    }
}
