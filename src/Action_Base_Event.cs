/*
 * Gives an event script helpers for scripted scenes. Objects are looked up by hierarchy name and
 * moved or rotated with iTween, and speech, activation and action calls are queued on a TimerFunc
 * with a delay. Awake adds an Action_Base whose action routes here, so Common.objAction on this
 * object reaches action, which runs the callable set through setActionFunc. Each lookup uses
 * GameObject.Find, so the named object must exist and be active.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_Base_Event : MonoBehaviour {
	//タイマー用オブジェクト
	TimerFunc _timerFunc;
	
	//イベントのアクション関数
	Boo.Lang.ICallable _func;

	
	
	//初期化時にイベントを設定する
	public void Awake () {
		//アクション用に新規オブジェクト
		Action_Base _base = (Action_Base)gameObject.AddComponent(typeof(Action_Base));
			//発動したときに実行させる関数を指定
			_base.setActionFunc(new CallableAction(action));
		//タイマー用オブジェクト
		_timerFunc = (TimerFunc)gameObject.AddComponent(typeof(TimerFunc));
	}
	
	//起動スイッチが入ったら動く仕様
	public void action(){
		//イベントが動く仕様かどうか
		if(_func!=null){
			//タイマーの長さを設定
			_timerFunc.setLength(1000/10);
			//関数を発動させる
			_func.Call(new object[0]);
		}
	}
	
	//オブジェクトと位置の取得
	public GameObject getObj(string name){
		// Find returns null when no active object has that name, so the .gameObject access throws
		// instead of returning null.
		return GameObject.Find(name).gameObject;
	}    
	public Vector3 getObjPosition(string name){
		return GameObject.Find(name).gameObject.transform.position;
	}    
	public float getObjPositionX(string name){
		return GameObject.Find(name).gameObject.transform.position.x;
	}
	public float getObjPositionY(string name){
		return GameObject.Find(name).gameObject.transform.position.y;
	}
	public float getObjPositionZ(string name){
		return GameObject.Find(name).gameObject.transform.position.z;
	}
	
	/// <summary>
	/// Until this is set, action does nothing and leaves the timer untouched.
	/// </summary>
	public void setActionFunc(Boo.Lang.ICallable func){
		_func = func;
	}
	
	public void setMove(string name ,float delay ,Vector3 vec3, float time){
		GameObject obj = GameObject.Find(name).gameObject;
		iTween.MoveTo(obj, iTween.Hash("position", vec3, "time", time, "delay", delay,"easeType", "linear" ));
	}
	/// <summary>
	/// vec3 is an offset from the object's position at call time. For example, a current position
	/// of (1,0,5) plus (0,0,-2) targets (1,0,3). Queued moves that have not run yet do not shift
	/// this base.
	/// </summary>
	public void setAddMove(string name ,float delay ,Vector3 vec3, float time){
		GameObject obj = GameObject.Find(name).gameObject;
		Vector3 target = vec3;
		target.x += obj.transform.position.x;
		target.y += obj.transform.position.y;
		target.z += obj.transform.position.z;
		iTween.MoveTo(obj, iTween.Hash("position", target, "time", time, "delay", delay,"easeType", "linear" ));
	}
	/// <summary>
	/// Only z is passed to RotateTo, so dir is the target z angle and x and y stay unchanged.
	/// </summary>
	public void setRotate(string name ,float delay, float dir, float time){
		GameObject obj = GameObject.Find(name).gameObject;
		iTween.RotateTo(obj, iTween.Hash("z", dir, "time", time, "delay", delay,"easeType", "linear" ));
	}
	
	//セリフの設定
	public void setSerif(string name,string nameTarget ,float delay ,string text ){
		//SerifWindowを使用して、会話テキストと、キャラクターを代入する
		GameObject obj = GameObject.Find(name).gameObject;
		//SerifWindowがあれば
		if(obj.GetComponent(typeof(SerifWindow))){
			//テキストを代入
			_timerFunc.setFunc(new CallableAction(delegate(){
				//地声指定
				if(nameTarget!=string.Empty){
					// The speaker is looked up only when the timer fires, so it must exist then.
					// An empty nameTarget keeps the window's previous target. If the window object
					// has no SerifWindow, nothing is queued.
					GameObject target = GameObject.Find(nameTarget).gameObject;
					//ターゲットをつける
					((SerifWindow)obj.GetComponent(typeof(SerifWindow))).setTarget(target);
				}
				//セリフを実行する
				((SerifWindow)obj.GetComponent(typeof(SerifWindow))).setTextAnimation(text, null);
			}),delay);
		}
	}
	
	//何かのオブジェクトをアクティブにする
	public void setON(string name,float delay){
		//任意のオブジェクトを指定
		GameObject obj = GameObject.Find(name).gameObject;
		//詩定されたオブジェクトに対しての処理
		_timerFunc.setFunc(new CallableAction(delegate(){
			//対象のオブジェクトをアクティブにする
			Common.objON(obj);
		}),delay);
	}
	//何かのオブジェクトを消す
	public void setOFF(string name,float delay){
		//任意のオブジェクトを指定
		GameObject obj = GameObject.Find(name).gameObject;
		//詩定されたオブジェクトに対しての処理
		_timerFunc.setFunc(new CallableAction(delegate(){
			//対象のオブジェクトを消す
			Common.objOFF(obj);
		}),delay);
	}
	//何かのオブジェクトのアクションを実行する
	public void setAction(string name,float delay){
		//任意のオブジェクトを指定
		GameObject obj = GameObject.Find(name).gameObject;
		//詩定されたオブジェクトに対しての処理
		_timerFunc.setFunc(new CallableAction(delegate(){
			//オブジェクトのActionを実行する
			Common.objAction(obj);
		}),delay);
	}
	
	//指定時間後に関数を実行する
	public void setTimerFunction(Boo.Lang.ICallable func,float delay){
		// Unlike setON, setOFF and setAction, which resolve their object immediately and defer
		// only the Common call, this queues any callable on the same TimerFunc.
		_timerFunc.setFunc(func,delay);
	}
}
