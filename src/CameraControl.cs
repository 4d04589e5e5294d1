/*
 * Parents the camera to _player and moves it to fixed viewpoints while the player is inside camera
 * zones. enterCamera copies a zone camera's pose and field of view. Once the last zone is left,
 * exitCamera restores the saved pose, a field of view of 60 and the player's heading. Update turns
 * Billboard-tagged objects to the camera's rotation and calls adjustAngle on Character-tagged
 * objects whenever the rotation changes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CameraControl : MonoBehaviour {
	
	//中身
	public GameObject _player;
	
	//データの保存
	Vector3 _savePosition = new Vector3();
	Quaternion _saveRotation = new Quaternion();
	//カメラ追尾
	bool _trackingMode = false;
	//カメラ移動
	bool _controlMode = false;
	
	
	int _hitCameraID = -1;
	int _hitCameraNum = 0;
	
	float _saveRotationY = -1;
	float _savePlayerRotationY;
	
	public void Start(){
		if(_player){
			transform.parent = _player.gameObject.transform;
			_savePlayerRotationY = _player.transform.eulerAngles.y;
		}
	}
	
	public void Update(){
		//カメラ追尾（カメラのみ回転）
		if(_trackingMode)
			transform.LookAt(_player.transform);
			
			
		//カメラが回転したら
		if(transform.rotation.y != _saveRotationY){
			_saveRotationY = transform.rotation.y;
			//ビルボードの取得
			GameObject[] billboards = GameObject.FindGameObjectsWithTag("Billboard");
			int _lng = billboards.Length;
			//ビルボード全体を繰り返す
			for(int i=0;i<_lng;i++){
				//ビルボードの方向をカメラに任せる
				billboards[i].transform.rotation = transform.rotation;
			}
			
			//キャラクターの取得
			GameObject[] chars = GameObject.FindGameObjectsWithTag("Character");
			_lng = chars.Length;
			//すべてのキャラクターを繰り返す
			for(int ii=0;ii<_lng;ii++){
				//キャラの視点を今のカメラに変えてもらう
				((StageCharacter)chars[ii].GetComponent(typeof(StageCharacter))).adjustAngle();
			}
		}
	}
	
	public void enterCamera(GameObject camera ,bool trackingMode ,bool controlMode ,int fieldOfView){
		_hitCameraNum ++;
		// Counting zones means only the first of several overlapping zones saves the return pose,
		// so leaving them all restores the pose from before any were entered.
		if(_hitCameraNum == 1){
			_savePosition = transform.localPosition;
			_saveRotation = transform.rotation;
			//マスターがアタッチしてたら保存
			if (_player) _savePlayerRotationY = _player.transform.eulerAngles.y;
		}
		
		// Entering the zone that is already active only changes the count, keeping the current
		// modes and pose.
		if(_hitCameraID != camera.gameObject.GetInstanceID()){
			_hitCameraID = camera.gameObject.GetInstanceID();
			
			//モードを保存
			_trackingMode = trackingMode;
			_controlMode = controlMode;
			
			((Camera)GetComponent(typeof(Camera))).fieldOfView = fieldOfView;
			transform.parent = null;
			transform.position = camera.transform.position;
			transform.rotation = camera.transform.rotation;
			//プレイヤーの向きをカメラに合わせる
			if(controlMode && _player){
				Vector3 _playerAngles = _player.transform.eulerAngles;
				_playerAngles.y = transform.eulerAngles.y;
				_player.transform.eulerAngles = _playerAngles;
			}
		}
	}
	
	public void exitCamera(){
		_hitCameraNum --;
		if(_hitCameraNum == 0){
			_hitCameraID = -1;
			//追跡モードが戻る
			_trackingMode = false;
			_controlMode = false;
			((Camera)GetComponent(typeof(Camera))).fieldOfView = 60;
			if(_player){
				//プレイヤーの向きを戻す
				Vector3 _playerAngles = _player.transform.eulerAngles;
				_playerAngles.y = _savePlayerRotationY;
				_player.transform.eulerAngles = _playerAngles;
				transform.parent = _player.gameObject.transform;
				transform.localPosition = _savePosition;
				transform.rotation = _saveRotation;
			}
		}
	}
}
