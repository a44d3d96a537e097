/*
 * Bundles a trigger Type, an Outcome and two untyped data objects; the constructor sets all four
 * and starts triggered at false.
 */
using UnityEngine;
using System;

public class LevelTrigger
{
	public enum Type : int { Flip, Win, Remove }
	public enum Outcome : int { NextLevel, Dialog, Action, Win }
	
	public Type type;
	public Outcome success;
	public bool triggered;
	/// <summary>
	/// Held as object so any value fits; users must cast them back.
	/// </summary>
	public object triggerData;
	public object outcomeData;

	public LevelTrigger( Type pType, Outcome pSuccess, object pTriggerData, object pOutcomeData ) { type = pType; success = pSuccess; triggerData = pTriggerData; outcomeData = pOutcomeData; triggered = false; }

}
