using System.Collections;
using System.Collections.Generic;

public partial class BulletSpawner : PooledObject
{
	/// <summary>
	/// Waits delaySeconds, then resets the gun animator's "fire" flag (ResetFireAfterDelay).
	/// </summary>
	private sealed class DelayRoutine : IEnumerator
	{
		internal float delaySeconds;
		internal BulletSpawner owner;
		private IEnumerator inner;

		public object Current
		{
			get { return inner != null ? inner.Current : null; }
		}

		public bool MoveNext()
		{
			if (inner == null)
				inner = owner.ResetFireAfterDelay(delaySeconds);
			return inner.MoveNext();
		}

		public void Reset()
		{
			inner = null;
		}
	}

	/// <summary>
	/// The fire loop of the spawner (FireLoop): volleys of concurrentBullet rows of bulletLevel
	/// bullets, until the coroutine is stopped.
	/// </summary>
	private sealed partial class BulletFireRoutine
	{
		private IEnumerator loop;

		object IEnumerator<object>.Current
		{
			get { return current; }
		}

		public bool MoveNext()
		{
			if (isDisposed)
				return false;
			if (loop == null)
				loop = spawner.FireLoop(autoDestroy);
			state++;
			if (loop.MoveNext())
			{
				current = loop.Current;
				return true;
			}
			current = null;
			return false;
		}

		public void Reset()
		{
			loop = null;
			current = null;
			state = 0;
		}

		public void Dispose()
		{
			isDisposed = true;
		}
	}
}
