// Player.cs
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
	/// <summary>
	/// The action raycast reaches only 2 units in front of the character.
	/// </summary>
	private float _rayDistance = 2;						// レイキャストの距離
	private float _moveSpeed = 2;						// 移動速度
	private float _jumpSpeed = 6;						// ジャンプする速度
	/// <summary>
	/// Holds the last-frame pressed state for "m" and "k" as boxed bools, so jump and action fire
	/// once per press rather than every frame.
	/// </summary>
	private Hashtable _inputFlags = new Hashtable();	// 入力フラグ用テーブル

	private Vector3 _position = new Vector3();
	private float _speed;
	private Vector3 _speedXYZ = new Vector3();
	private Vector3 _rayXYZ = new Vector3();
	private float _dir;

	private Rigidbody _rigidbody;						// 物理挙動
	private StageCharacter _stageCharacter;
	private Ray _ray = new Ray();
	private RaycastHit _raycastHit = new RaycastHit();
	private CapsuleCollider _capsuleCollider;

	//////////////////////////////////////////////////////////////////
	// オブジェクト読み込み時に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Awake()
	{
		_rigidbody = GetComponent(typeof(Rigidbody)) as Rigidbody;
		_stageCharacter = GetComponent(typeof(StageCharacter)) as StageCharacter;
		_capsuleCollider = GetComponent(typeof(CapsuleCollider)) as CapsuleCollider;
		_inputFlags["m"] = false;
		_inputFlags["k"] = false;
	}

	//////////////////////////////////////////////////////////////////
	// フレーム毎に一度だけ呼ばれる
	//////////////////////////////////////////////////////////////////
	virtual public void Update()
	{
		// スピードを毎フレーム処理
		if (Common.inputFlag == true && (Input.GetAxis("Vertical") > 0.1f || Input.GetAxis("Vertical") < -0.1f ||
		    Input.GetAxis("Horizontal") > 0.1f || Input.GetAxis("Horizontal") < -0.1f)) {
			// 押した時かスピード指定されている時
			_speed = _moveSpeed;
			// The stick angle is turned into a world direction by subtracting this object's yaw.
			// For example, pushing up with yaw 0 gives atan2(1,0)=π/2, so cos is 0 and sin is 1,
			// and the character moves along +z at speed 2.
			_dir = Mathf.Atan2(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"))
				- transform.eulerAngles.y * Mathf.Deg2Rad;
		} else {
			// 離した時
			_speed *= 0.8f;
			// On release the speed decays by 0.8 each frame. From 2 it drops below 0.1 after 14
			// frames (2×0.8^14≈0.088) and is snapped to 0.
			if (_speed < 0.1f && _speed > -0.1f) _speed = 0;
		}
		// When speed is zero the direction components keep their last values, and FixedUpdate
		// tests the same condition and leaves the velocity alone.
		if (_speed != 0) {
			_speedXYZ.x = Mathf.Cos(_dir) * _speed;
			_speedXYZ.z = Mathf.Sin(_dir) * _speed;
		}

		// ジャンプ
		if (Common.inputFlag == true && Input.GetKey("m")) {
			// Acts only on the frame the key goes down; the flag is cleared when the key is
			// released or input is disabled.
			if (Equals(_inputFlags["m"], false)) {
				_inputFlags["m"] = true;
				// Replaces only the vertical velocity with 6 and keeps horizontal motion, on each
				// fresh press.
				_rigidbody.velocity = new Vector3(_rigidbody.velocity.x, _jumpSpeed, _rigidbody.velocity.z);
			}
		} else {
			_inputFlags["m"] = false;
		}

		// アクション
		if (Common.inputFlag == true && Input.GetKey("k")) {
			if (Equals(_inputFlags["k"], false)) {
				_inputFlags["k"] = true;
				_rayXYZ.x = transform.position.x;
				// The ray starts at the capsule centre's height and z offset, but the centre's x
				// offset is not added.
				_rayXYZ.y = transform.position.y + _capsuleCollider.center.y;
				_rayXYZ.z = transform.position.z + _capsuleCollider.center.z;
				_ray.origin = _rayXYZ;
				// Uses the facing band chosen by StageCharacter, so the ray goes along one of four
				// world axes.
				_ray.direction = _stageCharacter.getFrontDirection();		// プレイヤーの操作角度

				// Only the first collider within 2 units is passed to Common.objAction; a miss
				// does nothing.
				if (Physics.Raycast(_ray, out _raycastHit, _rayDistance)) {
					Common.objAction(_raycastHit.collider.gameObject);
				}
			}
		} else {
			_inputFlags["k"] = false;
		}

		// テスト用
		if (Input.GetKey(KeyCode.Escape)) {
			// Escape quits the built application on any frame it is held.
			Application.Quit();
		}
	}
	
	//////////////////////////////////////////////////////////////////
	// 物理計算用
	//////////////////////////////////////////////////////////////////
	virtual public void FixedUpdate()
	{
		if (_speed != 0) {
			// Sets the horizontal velocity from this frame's speed, but keeps the vertical
			// velocity so jumps and gravity are not overwritten.
			_rigidbody.velocity = new Vector3(_speedXYZ.x, _rigidbody.velocity.y, _speedXYZ.z);
			
			// Converts the movement angle to degrees for the sprite facing; pushing up gives 90.
			_stageCharacter.setAngle(_dir * Mathf.Rad2Deg);
		}
	}
}
