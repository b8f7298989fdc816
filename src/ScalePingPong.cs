/*
 * Scales the object back and forth between minScaleRatio and maxScaleRatio times its starting
 * scale, using Mathf.PingPong on Time.time; axes that are turned off keep their current value.
 */
using UnityEngine;

public class ScalePingPong : MonoBehaviour {
	//引き延ばし率の最小値
	[SerializeField]
	private float minScaleRatio = 1.0f;
	//引き延ばし率の最大値（これを基準に引き伸ばす）
	[SerializeField]
	private float maxScaleRatio = 1.2f;
	//引き延ばし対象の軸
	[SerializeField]
	private bool ScaleX = true;
	[SerializeField]
	private bool ScaleY = true;
	[SerializeField]
	private bool ScaleZ = true;

	private Vector3 baseScale;
	/// <summary>
	/// With the defaults 1.0 and 1.2 the range is 0.2, so the ratio runs 1.0→1.2→1.0 every 0.4 s.
	/// The range is clamped at 0, so if max is below min the ratio stays at min.
	/// </summary>
	private float betweenScaleRatio;

	void Start () {
		//初期のスケールを取得しておく
		baseScale = transform.localScale;
		//サイズの引き伸ばしが可能なレンジを最大値と最小値で取得しておく
		betweenScaleRatio = Mathf.Max(0, maxScaleRatio - minScaleRatio);
	}

	//毎フレーム処理
	void Update () {
		//現在のスケール割合算出
		float scaleRatio = minScaleRatio + Mathf.PingPong(Time.time, betweenScaleRatio);

		//スケール変更
		transform.localScale = new Vector3(
			ScaleX ? baseScale.x * scaleRatio : transform.localScale.x,
			ScaleY ? baseScale.y * scaleRatio : transform.localScale.y,
			ScaleZ ? baseScale.z * scaleRatio : transform.localScale.z
		);
	}
}
