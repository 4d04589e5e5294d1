/*
 * Switches between child objects named On and Off (lowercase also accepted), showing one and
 * hiding the other, then runs the Action_Base_Event on whichever child becomes visible. Awake
 * wires on, off and action into an added Action_Base and applies actionStart at once, so that
 * event can fire during Awake.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_Switch : MonoBehaviour {
	//発動開始判定
	public bool actionStart;

	GameObject _on;
	GameObject _off;

	public void Awake(){
		//オブジェクトのスクリプトを扱う
		Action_Base _base = (Action_Base)gameObject.AddComponent(typeof(Action_Base));
		//オブジェクトのイベント設定
		//private変数に代入
		_base.setOnFunc(new CallableAction(on));
		_base.setOffFunc(new CallableAction(off));
		_base.setActionFunc(new CallableAction(action));

		// The capitalised name wins when both spellings exist. If neither exists, that side stays
		// null and the null checks skip it.
		if(transform.FindChild("On"))
			_on = transform.FindChild("On").gameObject;
		else if(transform.FindChild("on"))
			_on = transform.FindChild("on").gameObject;
		
		
		if(transform.FindChild("Off"))
			_off = transform.FindChild("Off").gameObject;
		else if(transform.FindChild("off"))
			_off = transform.FindChild("off").gameObject;

		if(!actionStart)
			off();
		else
			on();
	}
	//一致タグで起動するスクリプト
	public void on(){
		actionStart = true;
		if(_on) _on.SetActive(true);
		if(_off) _off.SetActive(false);
		//イベントがあればアクションも実行する
		if(_on && _on.GetComponent(typeof(Action_Base_Event))){
			((Action_Base_Event)_on.GetComponent(typeof(Action_Base_Event))).action();
		}
	}
	//一致タグで起動するスクリプト
	public void off(){
		actionStart = false;
		if(_on) _on.SetActive(false);
		if(_off) _off.SetActive(true);
		//イベントがあればアクションも実行する
		if(_off && _off.GetComponent(typeof(Action_Base_Event))){
			((Action_Base_Event)_off.GetComponent(typeof(Action_Base_Event))).action();
		}
	}
	public void action(){
		actionStart = !actionStart;
		if(actionStart){
			on();
		}else{
			off();
		}
	}
}
