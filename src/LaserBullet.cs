/*
 * A pooled laser shot that, on enable, can show a thin warning line with its collider off. It then
 * turns the collider on, widens the line to full width, waits its lifetime and returns to the
 * pool, fading out first when animated. Each frame Update rebuilds the beam's two local-space end
 * points from headPos and either tailPos or a raycast, and shares them with the edge collider, the
 * line renderer and the end pieces. The trigger handlers repeat hits on a target that stays in the
 * beam once per hitDeltaTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserBullet : Bullet {
    public float width = 0.5f;
    public float duration = 2f;
    public float hitDeltaTime = 0.1f;
    public float warn = 1f;

    public bool animated = true;

    public LayerMask castMask = Physics2D.DefaultRaycastLayers;

    public bool passThrough;
    public bool bounce;
    public LineRenderer lineRenderer;
    public EdgeCollider2D edgeCollider2D;
    public Transform head;
    public Transform tail;
    public Transform body;

    public Transform headPos;
    public Transform tailPos;

    public bool present;

    /// <summary>
    /// One shared wait, reused by the widen and fade loops, which change width by 0.05 per step.
    /// </summary>
    WaitForSeconds wfs = new WaitForSeconds(0.01f);

    /// <summary>
    /// Time.time of the last hit, read by OnTriggerStay2D to space out repeated hits.
    /// </summary>
    float hitTime;

    Vector3 targetPoss;

    protected override void Awake() {
        base.Awake();
        lineRenderer.sortingLayerName = "Bullet";
    }

    protected override void OnEnable() {
        base.OnEnable();
        StartCoroutine(LaserSequence(duration));
    }

    protected void ClearTrailOnStop() {
        base.OnEnable();
        StartCoroutine(LaserSequence(duration));
    }

    /// <summary>
    /// Clears the line and stops any running sequence or fade, so a reused instance starts with
    /// nothing left over.
    /// </summary>
    void OnDisable() {
        lineRenderer.numPositions = 0;
        StopAllCoroutines();
    }

    private IEnumerator LaserSequence(float lifeTime) {
        // Warning phase: the beam is drawn thin and cannot hit anything until warn seconds pass.
        if (warn > 0) {
            edgeCollider2D.enabled = false;
            lineRenderer.widthMultiplier = 0.05f;
            yield return new WaitForSeconds(warn);
        }
        edgeCollider2D.enabled = true;

        if (head != null) {
            head.gameObject.SetActive(true);
        }
        if (tail != null) {
            tail.gameObject.SetActive(true);
        }
        
        // Widens in 0.05 steps, e.g. from the 0.05 warning width to 0.5 takes about nine steps.
        if (animated) {
            while (lineRenderer.widthMultiplier < width) {
                lineRenderer.widthMultiplier += 0.05f;
                yield return wfs;
            }
        }
        
        // Snaps to the exact width, since the float steps can overshoot or the loop may be
        // skipped.
        lineRenderer.widthMultiplier = width;

        if (body != null) {
            body.gameObject.SetActive(true);
        }
        
        yield return new WaitForSeconds(lifeTime);

        ReturnToPool();
    }
    
    public override void ReturnToPool() {
        // When animated, base.ReturnToPool is put off until FadeOut ends; otherwise the parts are
        // hidden at once.
        if (animated) {
            StartCoroutine(FadeOut());
        } else {
            base.ReturnToPool();
            if (tail != null) {
                tail.gameObject.SetActive(false);
            }

            if (head != null) {
                head.gameObject.SetActive(false);
            }

            if (body != null) {
                body.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator FadeOut() {
        edgeCollider2D.enabled = false;
        if (body != null) {
            body.gameObject.SetActive(false);
        }

        if (tail != null) {
            tail.gameObject.SetActive(false);
        }
        // The head stays visible until the line has shrunk to 0.01 width or less.
        while (lineRenderer.widthMultiplier > 0.01f) {
            lineRenderer.widthMultiplier -= 0.05f;
            yield return wfs;
        }

        if (head != null) {
            head.gameObject.SetActive(false);
        }

        base.ReturnToPool();
    }
    
    protected override void Update() {
        if (StageValidator.IsNull(tailPos)) {
            // By default the end point is 4 units ahead (6 when present is false). Unless
            // passThrough is set, a hit up to 10 units away replaces it, so the beam can reach
            // past 6.
            var hit = Physics2D.Raycast(CachedTransform.position, CachedTransform.right, 10, castMask);
            targetPoss = CachedTransform.position + (present ? CachedTransform.right * 4 : CachedTransform.right * 6);

            if (!passThrough && hit.collider != null) {
                targetPoss = hit.point;
            }
        } else {
            targetPoss = tailPos.position;
        }

        Vector2 headPoss;
        Vector2 tailPoss;

        headPoss = StageValidator.IsNull(headPos) ? Vector2.zero : (Vector2) CachedTransform.InverseTransformPoint(headPos.position);
        tailPoss = (Vector2)CachedTransform.InverseTransformPoint(targetPoss);

        // Zeroing y keeps the beam on the local x axis, so it always points along the shot's
        // facing.
        tailPoss.y = 0;
        
        if (head != null) {
            head.localPosition = headPoss;
        }

        if (body != null) {
            body.localPosition = headPoss;
        }

        if (tail != null) {
            tail.localPosition = new Vector3(tailPoss.x, tailPoss.y, -1);
        }


        var positions = new List<Vector2> {
            headPoss, tailPoss
        };
        edgeCollider2D.points = positions.ToArray();
        lineRenderer.numPositions = positions.Count;
        lineRenderer.SetPositions(System.Array.ConvertAll<Vector2, Vector3>(positions.ToArray(), p => p));
    }

    protected override void DamageTargetOnTrigger(GameObject target) {
        base.DamageTargetOnTrigger(target);
        hitTime = Time.time;
    }

    public override void OnTriggerEnter2D(Collider2D collision) {
        // The time is recorded before the base handles the hit, so the stay check counts from this
        // contact.
        hitTime = Time.time;
        base.OnTriggerEnter2D(collision);
    }
    
    void OnTriggerStay2D(Collider2D collision) {
        var currentTime = Time.time - hitTime;
        // For example, with hitDeltaTime 0.1 and a contact at t=1.0, the next hit lands on the
        // first stay callback after t=1.1, which resets hitTime.
        if (currentTime > hitDeltaTime) {
            OnTriggerEnter2D(collision);
        }
    }
}
