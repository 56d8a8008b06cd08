using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZALDATOButtonClick : MonoBehaviour
{
    /// <summary>
    /// Subscribers get the sending component and a fixed string tag, which differs per button
    /// method, so one handler can tell which button fired.
    /// </summary>
    public delegate void MessageHandler (object sender, string methodName);
	
	public delegate void ClickHandler();
	
	/// <summary>
	/// Static, so a single subscription receives clicks from every instance of this component.
	/// </summary>
	public static event MessageHandler MessageSent;
	public static event ClickHandler Clicked;
	/// <summary>
	/// Unlike the two events, this is a plain public field, so any code can invoke it or replace
	/// all its subscribers by assignment.
	/// </summary>
	public static System.Action acHandler;

	private void Start()
    {
        
	}

    private void Update()
    {
       
    }

	/// <summary>
	/// Every public method here runs the same steps in the same order: Clicked, then MessageSent
	/// with its own tag, then acHandler, then an asynchronous scene load. Only the tag and the
	/// scene index differ.
	/// </summary>
	public void MyClick()
    {
		// Each delegate is invoked only when it has a subscriber, so the remaining steps and the
		// scene load always run.
		if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "test Event");
	    if (acHandler != null) acHandler();
	    // The argument is a build-settings index, so 0 is the first listed scene. The handlers
	    // above run synchronously before the load starts.
	    Application.LoadLevelAsync(0);
	}

	public void OpenGames()
	{
		if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "com/google/android/gms/games/Games");
	    if (acHandler != null) acHandler();
	    
	    Application.LoadLevelAsync(0);

	}

	public void SendUpdateMessage()
	{
	    if (Clicked != null) Clicked();
	    if (MessageSent != null) MessageSent(this, "updateMessage");
	    if (acHandler != null) acHandler();
	    // Index 1 is the second scene in build settings. The update, sensor, permission and
	    // tutorial buttons load it, and the others load index 0.
	    Application.LoadLevelAsync(1);
	}

    public void StartColAvoidSensor()
    {
        if (Clicked != null) Clicked();
        if (MessageSent != null) MessageSent(this, "ColAvoidSensor");
        if (acHandler != null) acHandler();
        Application.LoadLevelAsync(1);
    }

	public void LoseStage()
	{
		if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "lose_stage");
	    if (acHandler != null) acHandler();
	    
	    Application.LoadLevelAsync(0);
	}

	public void OpenConnectionResult()
	{
		if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "com/google/android/gms/common/ConnectionResult");
	    if (acHandler != null) acHandler();
	    
	    Application.LoadLevelAsync(0);
	}

	public void RequestContactsPermission()
	{
	    if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "android.permission.WRITE_CONTACTS");
	    if (acHandler != null) acHandler();
		
	    Application.LoadLevelAsync(1);
	}

	public void CheckTutorialStep()
	{	
	    if (Clicked != null) Clicked();
		if (MessageSent != null) MessageSent(this, "check_Step_tutorial");
	    if (acHandler != null) acHandler();
	    Application.LoadLevelAsync(1);
	}

	public void ReportApiClientSignature()
	{
		if (Clicked != null) Clicked();
		// Subscribers receive this tag as a plain string, and nothing in this class interprets it.
		if (MessageSent != null) MessageSent(this, "(Lcom/google/android/gms/common/api/GoogleApiClient;)Ljava/lang/String;");
	    if (acHandler != null) acHandler();
	    
	    Application.LoadLevelAsync(0);
	}
}
