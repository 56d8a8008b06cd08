/*
 * A pooled 2D projectile that returns itself to its pool when it leaves the camera's view
 * rectangle. If destroyOnHit is set, it also returns on trigger contact or when its hp runs out.
 * On contact it plays its death sound and effect, then passes bulletDamage to any IDamageable on
 * the other object. Awake caches the view bounds and starting hp once, and OnEnable restores that
 * hp on each reuse.
 */
using UnityEngine;

public class Bullet : PooledObject, IDamageable {

    public string targetTag;
    public float hp = 5;
    public float bulletDamage = 2;
    public bool canHit = true;
    public bool stickToGun = false;
    public bool destroyOnHit = true;
    public AudioClip diedSound;
    public PooledObject diedEffect;

    protected string Label;
    protected Vector3 ScreenMin;
    protected Vector3 ScreenMax;
    protected Transform CachedTransform;
    private float initialHp;

    protected virtual void Awake() {
        CachedTransform = this.gameObject.transform;
        initialHp = hp;
        // Using the camera's distance from z=0 as the depth puts both corners on that plane; they
        // are computed once, so later camera moves don't change them.
        float z = Mathf.Abs(Camera.main.transform.position.z);
        ScreenMin = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, z));
        ScreenMax = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, z));
    }

    protected virtual void OnEnable() {
        hp = initialHp;
        // Clearing the trail stops a reused instance from drawing a streak from where it last was.
        TrailRenderer trail = GetComponentInChildren<TrailRenderer>();
        if (trail != null) {
            trail.Clear();
        }
    }

    protected virtual void DespawnOffScreenDefault() {
        if (CachedTransform.position.x > ScreenMax.x || CachedTransform.position.x < ScreenMin.x
            || CachedTransform.position.y > ScreenMax.y || CachedTransform.position.y < ScreenMin.y) {
            ReturnToPool();
        }
    }

    protected virtual void Update() {
        // One axis out of range is enough: x just past ScreenMax.x despawns even with y inside.
        if (CachedTransform.position.x > ScreenMax.x || CachedTransform.position.x < ScreenMin.x
            || CachedTransform.position.y > ScreenMax.y || CachedTransform.position.y < ScreenMin.y) {
            ReturnToPool();
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D col) {
        // Feedback plays on every contact, even when the other object has no IDamageable.
        PlayDeathFeedbackFlat();
        DamageTargetOnTrigger(col.gameObject);
        if(destroyOnHit) {
            ReturnToPool();
        }
    }

    protected void PlayDeathFeedbackFlat() {
        // If a sound has been set, play it.
        if (diedSound) {

            SoundManager.instance.PlaySingle(diedSound, 1.0f, false);
        }

        if(diedEffect != null) {
            var e = diedEffect.GetPooledInstance<PooledObject>(this.transform.position, null);
        }
    }

    protected virtual void DamageTargetOnTrigger(GameObject targetObj) {
        IDamageable damageable = targetObj.GetComponent<IDamageable>();
        if (damageable != null) {
            damageable.Hit(this.bulletDamage);
        }
    }

    public void Hit(float hit) {
        // With hp 5 and hits of 2, hp goes 3, then 1, then -1, and the third hit plays the death
        // feedback.
        hp = hp - hit;
        if (hp <= 0) {
            PlayDeathFeedbackFlat();

            if (destroyOnHit) {
                ReturnToPool();
            }
        }
    }
}
