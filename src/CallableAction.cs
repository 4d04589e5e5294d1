/*
 * Adapts a parameterless Action to Boo's ICallable. It ignores the arguments and always returns
 * null.
 */
using System;

public class CallableAction : Boo.Lang.ICallable {
	//呼び出す関数
	Action _action;

	public CallableAction(Action action){
		_action = action;
	}

	public object Call(object[] args){
		if(_action != null)
			_action();
		return null;
	}
}
