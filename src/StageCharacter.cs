// StageCharacter.cs
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]

//=====================================================================
// ステージキャラクター移動処理クラス
//=====================================================================
public class StageCharacter : MonoBehaviour
{
	public float animationTime = 0.2f;								// アニメーションで使用するTimeの値
	/// <summary>
	/// Indexes map facing bands to sprite rows. [0] covers 44–136 degrees, [3] 136–224, [2]
	/// 224–316, and [1] covers the rest, including 0 and 360.
	/// </summary>
	public int[] angleImageIds = {3, 2, 0, 1};						// 画像の割り当て番号
	public int[] animationWaitIds = new int[1];						// 画像の割り当て番号（アニメ時）
	public int[] animationMoveIds = new int[1];						// 画像の割り当て番号（移動時）

	//////////////////////////////////////////////////////////////////
	// 変数定義
	//////////////////////////////////////////////////////////////////
	private UvSetting _uvSetting;									// UV変更
	private UvSetting _uvSetting_Shielding;							// UV変更（RPGアクションシールディング対応）
	private Rigidbody _rigidbody;									// 物理挙動
	private TimerFunc _timerFunc;									// タイマー用
	private int _animationCount = 0;								// アニメーションのカウント
	/// <summary>
	/// Stores each array's length minus one, so a single-entry array gives 0 and the counter wraps
	/// back to 0 on every tick.
	/// </summary>
	private int _animationWaitIDLength = 0, _animationMoveIDLength = 0;		// ImageIDの数-1
	private float _saveX, _saveZ;									// 前の座標
	private float _saveDir = 0;										// 前のフレームの向き
	private float _cameraAngles = 0;								// カメラの角度
	private int _saveAngleId = 0;									// 現在の割り当て番号

	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		_rigidbody = GetComponent(typeof(Rigidbody)) as Rigidbody;
		_uvSetting = (transform.FindChild("Billboard/Image").gameObject.GetComponent(typeof(UvSetting)) as UvSetting);
		// The shielding layer is optional, and every UV change below is copied to it only when it
		// exists.
		if (transform.FindChild("Billboard/ImageShielding")) _uvSetting_Shielding = transform.FindChild("Billboard/ImageShielding").gameObject.GetComponent(typeof(UvSetting)) as UvSetting;
		_animationWaitIDLength = animationWaitIds.Length - 1;
		_animationMoveIDLength = animationMoveIds.Length - 1;
		_saveX = transform.position.x;
		_saveZ = transform.position.z;
		// Starts facing 270 degrees with the matching [2] row, so getFrontDirection returns
		// Vector3.back before any setAngle call.
		_saveDir = 270;
		_saveAngleId = angleImageIds[2];

		// The timer must exist before startAnimation, which schedules the first tick on it.
		_timerFunc = gameObject.AddComponent(typeof(TimerFunc)) as TimerFunc;
		startAnimation();
	}

	//////////////////////////////////////////////////////////////////
	// アニメーション開始
	//////////////////////////////////////////////////////////////////
	virtual public void startAnimation()
	{
		_startAnimation();
	}

	//////////////////////////////////////////////////////////////////
	// アニメーション開始
	//////////////////////////////////////////////////////////////////
	virtual protected void _startAnimation()
	{
		_timerFunc.setFunc(new ActionCallable(() => {
			// The counter is increased before it is used, so with four move frames the indices run
			// 1, 2, 3, 0 and repeat. One counter is shared by the wait and move arrays.
			_animationCount++;
			// 移動してなかったら
			if (Mathf.Abs(_saveX - transform.position.x) <= 0.01f && Mathf.Abs(_saveZ - transform.position.z) <= 0.01f) {
				// Counts as standing still when x and z have each changed by at most 0.01 since
				// the last saved position.
				if (_animationWaitIDLength < _animationCount) _animationCount = 0;
				_uvSetting.setTextureOffsetX(animationWaitIds[_animationCount]);
			} else {
				if (_animationMoveIDLength < _animationCount) _animationCount = 0;
				// The position is saved only while moving, so after the character stops, the next
				// tick compares against the last moving position and switches to the wait frames.
				_saveX = transform.position.x;
				_saveZ = transform.position.z;
				_uvSetting.setTextureOffsetX(animationMoveIds[_animationCount]);
			}
			// The shielding layer copies the main image's X offset so both show the same animation
			// frame.
			if (_uvSetting_Shielding) _uvSetting_Shielding.setTextureOffsetX((int)_uvSetting.offsetX);
			// Each tick schedules the next one animationTime seconds later, so the animation loops
			// for as long as the component exists.
			startAnimation();
		}), animationTime);
	}

	//////////////////////////////////////////////////////////////////
	// 向きを設定
	//
	// dir 0～360の向きの値
	//////////////////////////////////////////////////////////////////
	virtual public void setAngle(float dir)
	{
		// カメラの角度を考慮
		float cameraAngles = dir + Camera.main.transform.eulerAngles.y;
		// A single wrap brings the sum into range. For example, 270 plus a camera yaw of 180 gives
		// 450, which becomes 90.
		if (cameraAngles > 360) cameraAngles -= 360;
		else if (cameraAngles < 0) cameraAngles += 360;
		// Saves the direction without the camera yaw, so adjustAngle can reapply it after the
		// camera turns.
		_saveDir = dir;
		
		angleImage(cameraAngles);
	}

	//////////////////////////////////////////////////////////////////
	// 保存している向きをカメラの角度に合わせて設定し直す
	//////////////////////////////////////////////////////////////////
	virtual public void adjustAngle()
	{
		// カメラの角度を考慮
		float cameraAngles = _saveDir + Camera.main.transform.eulerAngles.y;
		if (cameraAngles > 360) cameraAngles -= 360;
		else if (cameraAngles < 0) cameraAngles += 360;

		// Re-picks the sprite row from the saved direction and the current camera yaw without
		// changing _saveDir.
		angleImage(cameraAngles);
	}

	//////////////////////////////////////////////////////////////////
	// 向きを取得
	//
	// _saveDir 0～360の向きの値
	//////////////////////////////////////////////////////////////////
	virtual public float getDir()
	{
		return _saveDir;
	}

	//////////////////////////////////////////////////////////////////
	// カメラの向きと自分の向きから割り当て番号用の値を割り出す
	//
	// _uvSetting UVを変更するスクリプト
	// dir カメラの向きを考慮したオブジェクトの向きの値
	//////////////////////////////////////////////////////////////////
	virtual public void angleImage(float dir)
	{
		// Band edges overlap: 44 and 136 go to [0], and 224 and 316 go to [2].
		if (dir >= 44 && dir <= 136) {
			_uvSetting.setTextureOffsetY(angleImageIds[0]);
			_saveAngleId = angleImageIds[0];
		} else if (dir > 136 && dir < 224) {
			_uvSetting.setTextureOffsetY(angleImageIds[3]);
			_saveAngleId = angleImageIds[3];
		} else if (dir >= 224 && dir <= 316) {
			_uvSetting.setTextureOffsetY(angleImageIds[2]);
			_saveAngleId = angleImageIds[2];
		} else {
			_uvSetting.setTextureOffsetY(angleImageIds[1]);
			_saveAngleId = angleImageIds[1];
		}
		// The shielding layer copies the Y offset chosen above.
		if (_uvSetting_Shielding) _uvSetting_Shielding.setTextureOffsetY((int)_uvSetting.offsetY);
	}

	//////////////////////////////////////////////////////////////////
	// 正面の座標を取得
	//
	// _saveAngleId 割り当て番号
	// _return      今向いてる方向の座標
	//////////////////////////////////////////////////////////////////
	virtual public Vector3 getFrontDirection()
	{
		// Compares values, not positions, so if two entries of angleImageIds are equal, the first
		// matching branch wins.
		if (_saveAngleId == angleImageIds[0]) {
			// 前
			return Vector3.forward;
		} else if (_saveAngleId == angleImageIds[3]) {
			// 左
			return Vector3.left;
		} else if (_saveAngleId == angleImageIds[2]) {
			// 後
			return Vector3.back;
		} else {
			// 右
			return Vector3.right;
		}
	}
}
