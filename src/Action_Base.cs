/*
 * Holds three optional callables that other components plug in, and forwards on, off and action
 * calls to them with an empty argument array. A callable that is not set makes the matching call
 * do nothing.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Action_Base : MonoBehaviour {
	//タイマー用オブジェクト
	TimerFunc _timerFunc;
	
	//中のプログラムを置き換える処理
	Boo.Lang.ICallable _onFunc;
	Boo.Lang.ICallable _offFunc;
	Boo.Lang.ICallable _actionFunc;
	
	
	public void setOnFunc(Boo.Lang.ICallable func){
		_onFunc = func;
	}
	public void setOffFunc(Boo.Lang.ICallable func){
		_offFunc = func;
	}
	public void setActionFunc(Boo.Lang.ICallable func){
		_actionFunc = func;
	}
	
	
	//onイベントは以下から取得する
	public void on(){
		if(_onFunc!=null)
			_onFunc.Call(new object[0]);
	}
	public void off(){
		if(_offFunc!=null)
			_offFunc.Call(new object[0]);
	}
	public void action(){
		//もしスイッチが実行されたら
		if(_actionFunc!=null)
			_actionFunc.Call(new object[0]);
	}
}
