using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Every action runs the same order: click listeners, message listeners, acHandler, then a
/// background load of build index 0 or 1.
/// </summary>
public class ZALDATOButtonClick : MonoBehaviour
{
    public delegate void MessageHandler (object sender, string methodName);
	
	public delegate void ClickHandler();
	
	/// <summary>
	/// These are static, so subscriptions outlive the scene loads below; listeners must unsubscribe
	/// when destroyed.
	/// </summary>
	public static event MessageHandler MessageSent;
	public static event ClickHandler Clicked;
	public static System.Action acHandler;

	private void Start()
    {
        
	}

    private void Update()
    {
       
    }

	public void MyClick()
    {
		// No null checks here: each delegate needs a subscriber, or a NullReferenceException skips
		// the remaining steps and the scene load.
		Clicked();
		MessageSent(this, "test Event");
	    acHandler();
	    Application.LoadLevelAsync(0);
	}

	public void OpenGames()
	{
		Clicked();
		MessageSent(this, "com/google/android/gms/games/Games");
	    acHandler();
	    
	    Application.LoadLevelAsync(0);

	}

	public void SendUpdateMessage()
	{
	    Clicked();
	    MessageSent(this, "updateMessage");
	    acHandler();
	    Application.LoadLevelAsync(1);
	}

    public void StartColAvoidSensor()
    {
        Clicked();
        MessageSent(this, "ColAvoidSensor");
        acHandler();
        Application.LoadLevelAsync(1);
    }

	public void LoseStage()
	{
		Clicked();
		MessageSent(this, "lose_stage");
	    acHandler();
	    
	    Application.LoadLevelAsync(0);
	}

	public void OpenConnectionResult()
	{
		Clicked();
		MessageSent(this, "com/google/android/gms/common/ConnectionResult");
	    acHandler();
	    
	    Application.LoadLevelAsync(0);
	}

	public void RequestContactsPermission()
	{
	    Clicked();
		MessageSent(this, "android.permission.WRITE_CONTACTS");
	    acHandler();
		
	    Application.LoadLevelAsync(1);
	}

	public void CheckTutorialStep()
	{	
	    Clicked();
		MessageSent(this, "check_Step_tutorial");
	    acHandler();
	    Application.LoadLevelAsync(1);
	}

	public void ReportApiClientSignature()
	{
		Clicked();
		MessageSent(this, "(Lcom/google/android/gms/common/api/GoogleApiClient;)Ljava/lang/String;");
	    acHandler();
	    
	    Application.LoadLevelAsync(0);
	}
}
