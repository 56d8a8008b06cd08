/*
 * Drifts the object inside the box between minPosition and maxPosition with a speed-based DOTween
 * move. Each finished move calls Start again, which picks a new random target from the previous
 * one. Awake must run first because it caches the transform and seeds the first target.
 */
using UnityEngine;
using DG.Tweening;


public class FloatAround : BaseMove
{
	[Range(0f,1f)]
	public float minDistance = 0.5f;
	public Vector3 maxPosition;
	public Vector3 minPosition;
	
	private Transform _transform;
	

	private Vector3 end;


	// Use this for initialization
	void Start ()
	{
		end = ResetTarget();
		_transform.DOLocalMove(end,speed).SetSpeedBased(true).SetEase(Ease.InOutQuad).OnComplete(OnMoveComplete).Restart();
	}
	
	private void Awake()
	{
		_transform = gameObject.transform;
		end = minPosition;
	}

	private void OnEnable()
	{
		_transform.DOPlay();
	}
	
	void OnDisable () {
		_transform.DOPause();
	}

	public Vector3 ResetTarget()
	{
        // For example, with end.x 0, a width of 10 and minDistance 0.5, from is -5 and to is 5;
        // since 5 < 10, the x range becomes 5..10.
        var from = end.x - minDistance * (maxPosition.x - minPosition.x);
        var to = end.x + minDistance * (maxPosition.x - minPosition.x);

        if (to < maxPosition.x)
        {
            from = to;
            to = maxPosition.x;
        }
        else if (from > minPosition.x)
        {
            to = from;
            from = minPosition.x;
        }
	    
		return new Vector3(Random.Range(from,to),
			Random.Range(minPosition.y,maxPosition.y), _transform.localPosition.z);
	}

	private void OnMoveComplete()
	{
		Start();
	}
}
