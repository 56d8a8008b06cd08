/*
 * Base for pooled pickups: a 2D trigger hit applies the effect to the other collider's parent
 * object, shows a localized popup, then returns to the pool. Apply disables the collider so a
 * pickup fires once, and OnEnable re-enables it when the object is reused.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Renderer))]
public abstract class PowerUp : PooledObject {
    public LocalizedString displayName;

    public PooledObject popText;

    public GameObject applyEff;

    protected PowerUp() {
    }

    /// <summary>
    /// Pickups that leave the camera view go back to the pool unused.
    /// </summary>
    private void OnBecameInvisible() {
        if (gameObject.activeInHierarchy) {
            ReturnToPool();
        }
    }

    private void OnEnable() {
        var collider = gameObject.GetComponent<Collider2D>();
        if (collider != null) {
            collider.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // The target is the parent of the touching collider, so that collider must sit on a child
        // object.
        Apply(other.transform.parent.gameObject);
        ShowPopText();
        ReturnToPool();
    }

    public virtual void Apply(GameObject target) {
        var collider = gameObject.GetComponent<Collider2D>();
        if (collider != null) {
            collider.enabled = false;
        }
    }

    private void ShowPopText() {
        // No popup is shown without a localization term or a popup prefab.
        if (displayName.mTerm.Length <= 0) {
            return;
        }
        if (popText == null) {
            return;
        }
        var popup = popText.GetPooledInstance<PooledObject>();
        popup.transform.position = transform.position;
        popup.GetComponentInChildren<Text>().text = displayName.ToString().ToUpper();
    }
}
