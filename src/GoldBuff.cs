/*
 * A gold pickup that, when applied, gives the player one gold, then glides toward the target each
 * frame and returns itself to its parent's pool on arrival.
 */
using DG.Tweening;
using UnityEngine;

public class GoldBuff : PowerUp
{
    private float pullSpeed = 5f;

    private GameObject target;

    void Update()
    {
        if (target != null)
        {
            float distance = (transform.position - target.transform.position).sqrMagnitude;
            // This compares squared distance, so 0.3 means roughly 0.55 units.
            if (distance <= 0.3f)
            {
                pullSpeed = 5f;
                // The target is cleared first because ReturnToPool only acts once it is null.
                target = null;
                ReturnToPool();
                return;
            }
            pullSpeed += Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * pullSpeed);
        }
    }

    public override void Apply(GameObject target)
    {
        base.Apply(target);
        transform.DOComplete();
        this.target = target;
        Player player = target.gameObject.GetComponent<Player>();
        if (player)
        {
            player.BuffGold(1);
        }
    }

    public override void ReturnToPool()
    {
        if (target == null)
        {
            // While a pull is in progress, calls do nothing.
            transform.parent.GetComponent<PooledObject>().ReturnToPool();
            transform.position = transform.parent.position;
            return;
        }
    }
}
