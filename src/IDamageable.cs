/// <summary>
/// Anything a bullet can damage.
/// </summary>
public interface IDamageable {
	void Hit(float damage);
}
