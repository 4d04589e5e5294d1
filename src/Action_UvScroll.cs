/*
 * Scrolls the main texture by adding the scaled speed to its offset on each timer tick and
 * wrapping values above 1. Each tick schedules the next from inside itself. It is driven through
 * an added Action_Base, with a budget of time*30 ticks; a time of 0 means no limit.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_UvScroll : MonoBehaviour {
	//発動開始判定
	public bool actionStart = true;
	
	//スクロール速度
	public Vector2 speed = new Vector2(0,0);
	
	//アニメーターの動作時間
	public int time;
	bool _endlessFlag=false;
	//タイマーの為にハコを用意する
	TimerFunc _timerFunc;
	
	//マテリアル準備
	Material _material;
	//オフセットの保存
	Vector2 _offset = new Vector2();
	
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
		//マテリアルの変更
		_material = GetComponent<Renderer>().material;
		//timeの調整
		time *= 30;
		//速度調整
		speed.x = speed.x*0.001f;
		// Inspector speeds are scaled by 0.001, so speed.x = 5 moves the offset 0.005 per tick.
		speed.y = speed.y*0.001f;
		//無限ループフラグ管理
		if(time==0)_endlessFlag=true;
		//ループ開始
		if(actionStart)
			startAnimation();
	}
	public void on(){
		//停止中に動作スイッチが入ったとき
		actionStart = true;
		startAnimation();
	}
	public void off(){
		actionStart = false;
		_timerFunc.stopAllFunc();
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
				time--;
				_startAnimation();
			}
		}
	}
	protected void _startAnimation(){
		//タイマー設置
		_timerFunc.setFunc(new CallableAction(delegate(){
			//スクロールの変更
			_offset.x = _offset.x+speed.x;
			_offset.y = _offset.y+speed.y;
			// Subtracts 1 once per tick, so 0.998 + 0.005 = 1.003 becomes 0.003. Values below 0
			// are left as they are.
			if(_offset.x > 1)_offset.x = _offset.x - 1;
			if(_offset.y > 1)_offset.y = _offset.y - 1;
			_material.SetTextureOffset ("_MainTex", _offset);
			//再スタート
			startAnimation();
		}),0.03f);
	}
}
