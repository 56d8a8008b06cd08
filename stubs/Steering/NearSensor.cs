// Stand-in for the steering library's NearSensor (library absent): a trigger that keeps the set of steering agents inside it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Put on a trigger collider (usually a child of the agent): every MovementAIRigidbody whose
/// collider enters it is in targets until it leaves, is destroyed or is deactivated. The agent the
/// sensor belongs to is never counted.
/// </summary>
public class NearSensor : MonoBehaviour
{
    private HashSet<MovementAIRigidbody> _targets = new HashSet<MovementAIRigidbody>();

    /// <summary>The agents inside the sensor now.</summary>
    public ICollection<MovementAIRigidbody> targets
    {
        get
        {
            if (_targets == null) _targets = new HashSet<MovementAIRigidbody>();
            _targets.RemoveWhere(t => t == null || !t.gameObject.activeInHierarchy);
            return _targets;
        }
    }

    private void Awake()
    {
        // A fresh set per instance: a copied sensor must not share its original's set.
        _targets = new HashSet<MovementAIRigidbody>();
    }

    private void OnTriggerEnter2D(Collider2D other) { Add(other != null ? other.gameObject : null); }
    private void OnTriggerExit2D(Collider2D other) { Remove(other != null ? other.gameObject : null); }
    private void OnTriggerEnter(Collider other) { Add(other != null ? other.gameObject : null); }
    private void OnTriggerExit(Collider other) { Remove(other != null ? other.gameObject : null); }

    private void Add(GameObject other)
    {
        if (other == null) return;
        MovementAIRigidbody agent = other.GetComponent<MovementAIRigidbody>();
        if (agent == null || transform.IsChildOf(agent.transform)) return;
        targets.Add(agent);
    }

    private void Remove(GameObject other)
    {
        if (other == null) return;
        MovementAIRigidbody agent = other.GetComponent<MovementAIRigidbody>();
        if (agent != null) targets.Remove(agent);
    }
}
