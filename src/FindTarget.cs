/*
 * Steers this object toward a tagged Airplane while moving it forward every physics step.
 * FindTargetAdvanced keeps a target while it is visible and otherwise takes the first object
 * carrying targetTag. FixedUpdate turns toward that target, then drops it and decrements findTime
 * once close. Awake stores the starting findTime so OnEnable can restore it.
 */
using UnityEngine;
using DG.Tweening;

public class FindTarget : BaseMove {
	public float delay;
	public string targetTag = "";
	private Vector3 targetLastPos = new Vector3();
	public Airplane target = null;
	public int findTime = -1;//索敵する回数を指定
	private Transform myTransform;
	private int findInitial;

	void Awake () {
		myTransform = gameObject.transform;
		// Kept so each re-enable starts with the configured search count again.
		findInitial = findTime;
	}

	void OnEnable(){
		target = null;
		findTime = findInitial;
	}
		
	/// <summary>
	/// ターゲットを探す。
	/// 一度ターゲットが決まったら、画面から消えるまで固定する
	/// </summary>
	void FindTargetAdvanced(){
		if (!StageValidator.IsNull(target) && target.isVisible()) {return;}
		//ここの中までくると一度も狙いがつけられていないか、画面から出たことになる
		if (string.IsNullOrEmpty(targetTag))
			return;
		//findTimeがあらかじめ０にセットされていたら索敵はオフ
		if (findTime == 0)
			return;
		
		GameObject obj = GameObject.FindGameObjectWithTag(targetTag);
		if (obj != null) {
			target = obj.GetComponent<Airplane>();
			targetLastPos = target.transform.position;
		}
	}

	/// <summary>
	/// ターゲットの方向へ徐々に向きを変えながら前進する
	/// </summary>
	void FixedUpdate(){
		//一時停止中はスキップ
		if (IsPaused)
			return;
		FindTargetAdvanced();
		//ターゲットにしていて、かつ消えていなければ
		if (!StageValidator.IsNull(target) && target.isVisible()){
			//currentTargetとの距離が二乗で一定以上離れていれば
			if ((myTransform.position - target.transform.position).sqrMagnitude > 2f){
				Vector2 dir = (target.transform.position - myTransform.position);
				// Degrees from the x axis, e.g. dir (0,1) gives 90; local right is the travel
				// direction.
				float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
				if (Mathf.Abs(myTransform.rotation.eulerAngles.z - angle) > 1f){
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * speed);
				}
				
			}else{
				//ターゲットとの距離が小さくなったら、次のターゲットを探す
				findTime -= 1;
				// Starting at 3, searching stops after three close approaches; starting at -1 it
				// goes -2, -3 and never reaches 0, so it never stops.
				target = null;
			}
		}
		//前進
		myTransform.Translate(Vector3.right * Time.deltaTime * speed);
	}
}
