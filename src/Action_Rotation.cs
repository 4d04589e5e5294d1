/*
 * Rotates the object by dirSpeed on each timer tick, scheduling the next tick 0.03 later from
 * inside the current one. Awake wires on, off and action into an added Action_Base so the Common
 * helpers can drive it. The run is limited to time*30 ticks, and a time of 0 means no limit.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_Rotation : MonoBehaviour {
	//発動開始判定
	public bool actionStart = true;

	//回転方向の調整
	public Vector3 dirSpeed = new Vector3(0,0,0);
	
	//アニメーターの動作時間
	public int time;
	bool _endlessFlag=false;
	//タイマーの為にハコを用意する
	TimerFunc _timerFunc;

	public void Awake(){	//スクリプトの処理を追加する場所
		//オブジェクトのスクリプトを扱う
		Action_Base _base = (Action_Base)gameObject.AddComponent(typeof(Action_Base));
		//オブジェクトのイベント設定
		
		//private変数に代入
		_base.setOnFunc(new CallableAction(on));
		_base.setOffFunc(new CallableAction(off));
		_base.setActionFunc(new CallableAction(action));


		//アタッチ
		_timerFunc = (TimerFunc)gameObject.AddComponent(typeof(TimerFunc));
		//timeの調整
		time *= 30;
		//無限ループフラグ管理
		if(time==0)_endlessFlag=true;
	}
	public void Start(){	//スクリプトの処理を開始するスクリプト
		//ループ開始
		if(actionStart)
			startAnimation();
	}
	//一致タグで起動するスクリプト
	public void on(){
		//停止中に動作スイッチが入ったとき
		actionStart = true;
		startAnimation();
	}
	//一致タグで起動するスクリプト
	public void off(){
		actionStart = false;
		_timerFunc.stopAllFunc();//すべての関数の呼び出しを停止
	}
	public void action(){
		actionStart = !actionStart;
		if(actionStart){
			on();
		}else{
			off();
		}
	}
	//アニメーションを一回分起動させる
	public void startAnimation(){
		//無限ループか確認
		if(_endlessFlag){
			_startAnimation();
		}else{
		//無限ループで無い場合は時間制限をつける
			if(time>0){
				// The budget is used up tick by tick and never restored, so once it reaches 0, on
				// no longer restarts the rotation.
				time--;
				_startAnimation();
			}
		}
	}
	protected void _startAnimation(){
		//タイマー設置
		_timerFunc.setFunc(new CallableAction(delegate(){
			//向きを変える
			gameObject.transform.Rotate(dirSpeed);
			//再スタート
			startAnimation();
		}),0.03f);
	}
}
