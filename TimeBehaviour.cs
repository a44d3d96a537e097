/*
 * Steps every registered TimeAction once per frame from one hidden scene object that the static
 * constructor creates on first use of the class. Add registers an action unless it is already
 * listed. Remove and completion both only queue the action in a garbage list. After stepping all
 * actions, Update drains that list, calling OnRemove and then dropping each action, so the
 * stepping loop's indexes never shift mid-frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using jaldatec.system;

public class TimeBehaviour : MonoBehaviour
{
	protected static List<TimeAction> _list;
	protected static List<TimeAction> _garbage;

	//static
	static TimeBehaviour()
	{
		_list = new List<TimeAction>();
		_garbage = new List<TimeAction>();

		// Without this component instance no Update would run, and DontDestroyOnLoad keeps timing
		// alive across scene loads.
		GameObject _go = new GameObject();
		_go.AddComponent<TimeBehaviour>();
		DontDestroyOnLoad(_go);
	}

	public static void Add(TimeAction p_item)
	{
		if(_list.Contains(p_item))return;

		_list.Add(p_item);
	}

	public static void Remove(TimeAction p_item)
	{
		if (!_list.Contains(p_item)) return;
		// Checking the garbage list stops OnRemove from running twice for the same action.
		if (_garbage.Contains(p_item)) return;

		_garbage.Add(p_item);
	}

	public static TimeAction Add(float p_delay, float p_duration, Action<TimeAction> p_method)
	{
		TimeAction _action = new TimeAction(p_delay, p_duration);
		_action.OnStep = p_method;
		Add(_action);
		return _action;
	}

	public static TimeAction Add(float p_duration, Action<TimeAction> p_method)
	{
		return Add(0f, p_duration, p_method); 
	}


	protected virtual void Awake()
	{
		this.gameObject.name = "@jaldatec.time";
	}

	protected void Update()
	{
		for (int n = 0; n < _list.Count; n++)
		{
			_list[n].Update();
			// A finished action is queued only once, even if Remove already queued it.
			if (_list[n].isComplete && !_garbage.Contains(_list[n])) _garbage.Add(_list[n]);
		}

		if (_garbage.Count >= 0)
		{
			for (int n = 0; n < _garbage.Count; n++)
			{
				_garbage[n].OnRemove();
				_list.Remove(_garbage[n]);
			}
			_garbage.Clear();
		}
	}
}
