using UnityEngine;

public class PartTray : MonoBehaviour
{
	public PartManager manager;
	private Vector3 position;
	private Vector3 scale;

	//Methods.
	public void Init(PartManager oManager)
	{
		this.manager = oManager;
		this.position = transform.localPosition;
		// Saves the designer-set transform as the minimum size and position that Layout scales
		// from.
		this.scale = transform.localScale;

		Debug.Log("SCALE OF PARTTRAY: " + scale);
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}

	public void Layout(int pPartCount)
	{
		// The base scale covers 5 parts. Width grows by a fifth of it per part beyond that, and
		// never shrinks below the base.
		transform.localScale = new Vector3(Mathf.Max(scale.x, scale.x / 5 * pPartCount), scale.y, scale.z);

		if (manager.parts.Count > 0)
		{
			// Centres the tray under the span from the first to the last part, but never left of
			// its original x.
			this.transform.localPosition = new Vector3(Mathf.Max(position.x, manager.parts[0].position.x + (manager.parts[manager.parts.Count - 1].position.x - manager.parts[0].position.x) * 0.5f), position.y, position.z);
		}
	}

	//Mouse events are used instead of NGUI Widget events because parts are MeshFilters only - no Widget inheritance.
	private void OnMouseDown()
	{
		//PartManger is not the "do-er", so float checking is done there.
		manager.Event_Touch_Down(null);
	}

	private void OnMouseUp()
	{
		manager.Event_Touch_Up(null);
	}
}
