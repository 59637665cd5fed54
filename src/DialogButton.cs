using UnityEngine;

/// <summary>
/// A screen button on a GUITexture: raises TouchDown_Click_Event when the mouse button goes down over
/// it, and TouchUp_Click_Event when that press is let go.
/// </summary>
public class DialogButton : MonoBehaviour {

	public delegate void ClickEvent (GameObject sender);
	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;
	private bool pressed;

	void Update () {
		if (Input.GetMouseButtonDown (0) && GetComponent<GUITexture> ().HitTest (Input.mousePosition)) {
			pressed = true;
			if (TouchDown_Click_Event != null)
				TouchDown_Click_Event (gameObject);
		} else if (pressed && Input.GetMouseButtonUp (0)) {
			pressed = false;
			if (TouchUp_Click_Event != null)
				TouchUp_Click_Event (gameObject);
		}
	}
}
