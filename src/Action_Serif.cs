/*
 * When action runs while enabled, shows texts[0] in the assigned SerifWindow. on and off only
 * toggle the enabled flag, and Start points the window at target when both are assigned.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Action_Serif : MonoBehaviour {
	//発動開始判定
	public bool actionStart = true;
	//そこにセリフオブジェクトをそのままアタッチすればいい。
	public string[] texts;
	public GameObject target;
	public GameObject serifWindow;

	public void Awake(){
		//オブジェクトのスクリプトを扱う
		Action_Base _base = (Action_Base)gameObject.AddComponent(typeof(Action_Base));
		//オブジェクトのイベント設定
		//private変数に代入
		_base.setOnFunc(new CallableAction(on));
		_base.setOffFunc(new CallableAction(off));
		_base.setActionFunc(new CallableAction(action));
	}
	
	public void Start(){
		if(target && serifWindow) ((SerifWindow)serifWindow.GetComponent(typeof(SerifWindow))).setTarget(target);
	}

	//一致タグで起動するスクリプト
	public void on(){
		actionStart = true;
	}
	//一致タグで起動するスクリプト
	public void off(){
		actionStart = false;
	}
	public void action(){
		// A missing or empty texts array, or an unassigned window, makes this a no-op.
		if(actionStart && texts != null && texts.Length > 0 && serifWindow) ((SerifWindow)serifWindow.GetComponent(typeof(SerifWindow))).setTextAnimation(texts[0], null);
	}
}
