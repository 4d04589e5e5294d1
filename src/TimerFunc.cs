// TimerFunc.cs
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]

//=====================================================================
// タイマー用クラス
//=====================================================================
public class TimerFunc : MonoBehaviour
{
	/// <summary>
	/// Parallel slot arrays used as a ring. The default single slot means each new setFunc cancels
	/// the previous pending call.
	/// </summary>
	private Coroutine[] _coroutines = new Coroutine[1];
	private float[] _time = new float[1];
	private int _count = 0;

	//////////////////////////////////////////////////////////////////
	// IDの数変更
	//
	// length 覚えるタイマー回数
	//////////////////////////////////////////////////////////////////
	virtual public void setLength(int length)
	{
		// Cancels every pending call before the arrays are replaced, because the old coroutines
		// would otherwise be lost.
		stopAllFunc();
		_coroutines = new Coroutine[length];
		_time = new float[length];
		_count = 0;
	}

	//////////////////////////////////////////////////////////////////
	// 遅延実行
	//
	// func 実行関数
	// time 秒数
	//////////////////////////////////////////////////////////////////
	virtual public int setFunc(ICallable func, float time)
	{
		// Slots are reused in turn. After setLength(3) the returned IDs are 0, 1, 2, 0…, and the
		// fourth call cancels the first if it has not run yet.
		_time[_count] = Time.time;
		stopFunc(_count);
		_coroutines[_count] = StartCoroutine(onFunc(_count, time, func));
		int id = _count;

		_count++;
		int length = _coroutines.Length;
		if (_count >= length) _count = 0;
		return id;
	}

	//////////////////////////////////////////////////////////////////
	// 指定IDのタイマーを止める
	//////////////////////////////////////////////////////////////////
	virtual public void stopFunc(int id)
	{
		if (null != _coroutines[id]) {
			StopCoroutine(_coroutines[id]);
			_coroutines[id] = null;
		}
	}

	//////////////////////////////////////////////////////////////////
	// 全てのタイマーを止める
	//////////////////////////////////////////////////////////////////
	virtual public void stopAllFunc()
	{
		int length = _coroutines.Length;
		for (int i = 0; i < length; i++) {
			if (null != _coroutines[i]) {
				StopCoroutine(_coroutines[i]);
				_coroutines[i] = null;
			}
		}
	}

	//////////////////////////////////////////////////////////////////
	// 現在までの指定IDの時間を返す
	//////////////////////////////////////////////////////////////////
	virtual public float getTimeElapsed(int id)
	{
		// Time elapsed since that slot was last scheduled, in scaled game time.
		return Time.time - _time[id];
	}

	//////////////////////////////////////////////////////////////////
	// 指定秒数待ってから関数を実行
	//////////////////////////////////////////////////////////////////
	private IEnumerator onFunc(int id, float time, ICallable func)
	{
		// WaitForSeconds uses scaled time, so Time.timeScale stretches or pauses the delay.
		yield return new WaitForSeconds(time);
		if (func != null) func.Call(new object[0]);
	}
}

//=====================================================================
// 処理をICallableとして渡すためのクラス
//=====================================================================
public class ActionCallable : ICallable
{
	/// <summary>
	/// Wraps a C# Action so it can be passed where a Boo ICallable is expected.
	/// </summary>
	private Action _action;

	public ActionCallable(Action action)
	{
		_action = action;
	}

	/// <summary>
	/// Arguments are ignored and null is always returned; a null action makes the call do nothing.
	/// </summary>
	public object Call(object[] args)
	{
		if (_action != null) _action();
		return null;
	}
}
