// Stand-in for the steering library's MovementAIRigidbody (library absent): the agent's body for 2D or 3D steering, moved through its Rigidbody/Rigidbody2D or, without one, through its transform.
using UnityEngine;

/// <summary>
/// The body the steering behaviours push. A 3D agent (one with a Rigidbody) moves on the X/Z
/// plane; any other agent is 2D and moves on the X/Y plane. The velocity is the rigidbody's when
/// there is one (the physics step then moves the body); otherwise this component keeps it and
/// moves the transform each fixed step.
/// </summary>
public class MovementAIRigidbody : MonoBehaviour
{
    /// <summary>Radius of the agent, used by collision avoidance, separation and hiding.</summary>
    public float radius = 0.5f;

    private bool _found;
    private bool _is3D;
    private Rigidbody _rb3D;
    private Rigidbody2D _rb2D;
    private Vector3 _velocity;

    private void Awake() { FindBody(); }

    private void FindBody()
    {
        _rb3D = GetComponent<Rigidbody>();
        _rb2D = _rb3D == null ? GetComponent<Rigidbody2D>() : null;
        _is3D = _rb3D != null;
        _found = true;
    }

    private void EnsureBody() { if (!_found) FindBody(); }

    /// <summary>True when the agent moves in 3D (on the X/Z plane).</summary>
    public bool is3D { get { EnsureBody(); return _is3D; } }

    /// <summary>The agent's position on its plane (2D: z = 0; 3D: y = 0).</summary>
    public Vector3 Position { get { return convertVector(transform.position); } }

    /// <summary>The agent's velocity on its plane.</summary>
    public Vector3 velocity
    {
        get
        {
            EnsureBody();
            if (_rb3D != null) return convertVector(_rb3D.velocity);
            if (_rb2D != null) return new Vector3(_rb2D.velocity.x, _rb2D.velocity.y, 0f);
            return _velocity;
        }
        set
        {
            EnsureBody();
            value = convertVector(value);
            if (_rb3D != null) _rb3D.velocity = new Vector3(value.x, _rb3D.velocity.y, value.z);
            else if (_rb2D != null) _rb2D.velocity = new Vector2(value.x, value.y);
            else _velocity = value;
        }
    }

    /// <summary>The vector projected onto the agent's plane: z dropped in 2D, y dropped in 3D.</summary>
    public Vector3 convertVector(Vector3 v)
    {
        if (is3D) v.y = 0f;
        else v.z = 0f;
        return v;
    }

    private void FixedUpdate()
    {
        EnsureBody();
        // Without a rigidbody nothing else integrates the velocity, so the transform is moved here.
        if (_rb3D == null && _rb2D == null && _velocity.sqrMagnitude > 0f)
        {
            transform.position += _velocity * Time.fixedDeltaTime;
        }
    }

    private void OnDisable()
    {
        // A pooled agent comes back at rest.
        _velocity = Vector3.zero;
        if (_rb3D != null) _rb3D.velocity = Vector3.zero;
        if (_rb2D != null) _rb2D.velocity = Vector2.zero;
    }
}
