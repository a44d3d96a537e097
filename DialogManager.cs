using System;
using UnityEngine;

/// <summary>
/// Opens the game scene's dialogs. Each dialog is a GameObject of its own, made as a child of this
/// one, holding one dialog component; the dialog closes itself when one of its buttons is pressed.
/// instance is set in Awake, so it exists before SceneGame.Start runs.
/// </summary>
public class DialogManager : MonoBehaviour
{
	public static DialogManager	instance;
	
	/// <summary>
	/// True from Make until the dialog closes; Background ignores touches while it is set.
	/// </summary>
	public static bool			isOpen;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Makes a GameObject named xName holding a component of type oType; oData is not used (every
	/// caller passes null). The background's press ends here, since the dialog keeps its release.
	/// </summary>
	public void Make(string xName, Type oType, object oData)
	{
		SceneGame.instance.background.Event_Touch_Up();
		GameObject oDialog = new GameObject(xName);
		oDialog.transform.parent = transform;
		oDialog.AddComponent(oType);
		
		isOpen = true;
	}
	
	/// <summary>
	/// The open dialog named xName, or null when there is none.
	/// </summary>
	public GameObject GetByName(string xName)
	{
		Transform oTransform = transform.FindChild(xName);
		
		return oTransform != null ? oTransform.gameObject : null;
	}
	
	public void WorldHalt()
	{
		SceneGame.instance.Pause();
	}
	
	public void WorldResume()
	{
		SceneGame.instance.Resume();
	}
}
