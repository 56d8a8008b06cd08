/*
 * A pooled unit that can be damaged. Every assignment to HealthPoint caps it at maxHealthPoint,
 * updates an optional slider and raises HealthChanged. Hit lowers health, and at zero or below it
 * stops firing, triggers the die animation, spawns an effect and plays a sound, then raises
 * Killed. It then returns to the pool, and that path raises Died. FixedUpdate feeds the horizontal
 * movement since the last step to the animator as "pose" unless manualTurn is set. Fire and
 * CeaseFire are empty hooks for subclasses.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Airplane : PooledObject, IDamageable
{
    public delegate void AirplaneHitHandler(float HealthPoint);
    public delegate void AirplaneDiedHandler(Airplane airplane);

    public string name;
    public event AirplaneHitHandler HealthChanged;
    //while assigning HP, if HP > maxHP, HP = maxHP
    private float healthPoint;

    //max health that airplane can get
    public float maxHealthPoint = 100f;  //Default value
    //health that will get every second
    public float healthPointDelta = 0.1f;
    
    /// <summary>
    /// Only the upper bound is enforced, so damage can drive the value below zero.
    /// </summary>
    public float HealthPoint{
        get
        {
            return healthPoint;
        }
        set
        {
            //set to the smaller value between value and maxHP
            healthPoint = Mathf.Min(value, maxHealthPoint);
            //display health bar if has one
            if (hpSlider != null)
            {
                hpSlider.maxValue = maxHealthPoint;
                hpSlider.value=healthPoint;
                // The slider is hidden in OnEnable and shown once health first drops below the
                // maximum.
                if (hpSlider.value < hpSlider.maxValue && !hpSlider.IsActive())
                {
                    hpSlider.gameObject.SetActive(true);
                }
            }
            //trigger the event
            if (HealthChanged!=null)
            {
                HealthChanged(healthPoint);
            }
        }
    }
    
    //is placed on the map or not?
    public bool present;

    //Damage
    public float bulletDamage = 1f;
    public float damageDelta = 0.05f;
    
    public UnitType airplaneType;
    //Animator
    public Animator animator;
    //Sound Effect
    public AudioClip diedSound;
    //Behavior
    public AirplaneBehavior behavior;
    //dead effect
    public PooledObject diedEffect;
    //life Slider
    public Slider hpSlider;

    public PowerUpType powerUp;
    
    public int goldReward = 1;

    public event AirplaneDiedHandler Died;
    public event AirplaneAction Killed;

    protected Transform cachedTransform;

	/// <summary>
	/// Returns false before Awake has cached the transform, or while the object is inactive.
	/// </summary>
	public bool isVisible()
    {
        if(!gameObject.activeInHierarchy)
            return false;
        if(!cachedTransform)
            return false;
        return StageValidator.IsInCameraView(cachedTransform.position);
    }
    //if true, player can manually turn left or right she wants 
    public bool manualTurn;
    /// <summary>
    /// Rebinds an uninitialised animator, starts firing only if the plane is present, and hides the
    /// health bar again on reuse from the pool.
    /// </summary>
    public virtual void OnEnable()
    {
        if(!StageValidator.IsNull(animator) && !animator.isInitialized)
            animator.Rebind();
        if (present)
            Fire();
        if (hpSlider != null)
        {
            hpSlider.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the whole position but only x is read; it starts at zero and keeps its value across
    /// pool reuse, so the first step's difference can be large.
    /// </summary>
    private Vector3 lastPositionX;

    // Use this for initialization
    public virtual void Awake()
    {
        cachedTransform = gameObject.transform;
    }
    void FixedUpdate()
    {
        if(manualTurn)
            return;
        Turn(cachedTransform.position.x - lastPositionX.x);
        lastPositionX = cachedTransform.position;
    }
    
    
    public virtual void CeaseFire()
    {

    }
    //called when hit by a bullet
    public virtual void Hit(float damage)
    {
        HealthPoint -= damage;
        if(!StageValidator.IsNull(animator)) animator.SetTrigger("hit");
        if(HealthPoint<=0)
        {
            CeaseFire();
            
            if(!StageValidator.IsNull(animator)) animator.SetTrigger("die");
            // Pauses this transform's DOTween tweens so the plane stops moving while dying.
            cachedTransform.DOPause();
            if (!StageValidator.IsNull(diedEffect))
            {
                PooledObject effect = diedEffect.GetPooledInstance<PooledObject>();
                effect.transform.position = cachedTransform.position;
            }
            SoundManager.instance.PlaySingle(diedSound, 0.5f, false);
            // Leads to Killed, then ReturnToPool, which raises Died and calls CeaseFire again if
            // present.
            OnKilledAirplane();
        }
    }

    public virtual void Fire(bool preview=false)
    {

    }

    public void StartSound(AudioClip clip)
    {
        SoundManager.instance.PlaySingle(clip, 1f, false);
    }
    public virtual void OnDeathAirplane()
    {
        cachedTransform.DOKill(false);
        if(Died!=null)Died(this);
    }

    public virtual void OnKilledAirplane()
    {
        if (Killed != null) Killed(this);
        ReturnToPool();
    }

    /// <summary>
    /// Runs whether or not the plane was killed, so Died is raised on every return while Killed is
    /// raised only on a kill.
    /// </summary>
    public override void ReturnToPool()
    {
        OnDeathAirplane();
        if(present) CeaseFire();
        base.ReturnToPool();
    }

    /// <summary>
    /// maxHealthPoint must be set first: with an old max of 100 and a new max of 200, setting
    /// health first would clamp it to 100.
    /// </summary>
    public virtual void SetupAirplane(float maxHealth, float bulletDamage)
    {
        this.maxHealthPoint = maxHealth;
        HealthPoint = maxHealth;
        this.bulletDamage = bulletDamage;
    }

    public void Turn(float diff)
    {
        if(!StageValidator.IsNull(animator)) animator.SetFloat("pose", diff);
    }
}
