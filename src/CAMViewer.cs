/*
 * Orbits the camera around the world origin. Dragging with the left mouse button changes pitch and
 * yaw relative to the rotation held when the button went down, and the scroll wheel steps the
 * orbit distance between 1.5 and 10. Every change is applied through sync.
 */
using UnityEngine;

public class CAMViewer : MonoBehaviour {
	public float _Radius = 7;
	public float _TargetHeight;
	public Vector3 _Rot = new Vector3(30, 230, 0);
	public Vector3 _RotFactors = new Vector3(0.2f, 0.15f, 0.0f);

	private Vector3 _posPressed = Vector3.zero;
	private Vector3 _rotPressed = Vector3.zero;
	private bool _dragging = false;

	void Awake () 
	{
		sync(_Rot);
	}

	void sync(Vector3 rot)
	{
		Vector3 pos = new Vector3(0, 0, -_Radius);

		Quaternion quat = Quaternion.Euler(_Rot);
		pos = quat * pos;

		transform.position = pos;
		transform.LookAt(Vector3.zero);
	}

	void Update () {
		if(_dragging&&!Input.GetMouseButton(0)){
			_dragging = false;
		}

		if(_dragging){
			Vector3 delta = Input.mousePosition - _posPressed;
			// Vertical mouse movement changes pitch and horizontal movement changes yaw. For
			// example, dragging 100 pixels right with factor 0.15 adds 15 degrees of yaw.
			_Rot = _rotPressed + new Vector3(-delta.y * _RotFactors.x, delta.x * _RotFactors.y, 0);

			// Pitch stays between 2 and 85 degrees, so the camera remains above the origin and
			// never passes over the top.
			_Rot.x = Mathf.Clamp(_Rot.x, 2, 85);
			sync(_Rot);
		}

		if(!_dragging&&Input.GetMouseButton(0))
		{
			_dragging = true;
			_posPressed = Input.mousePosition;
			_rotPressed = _Rot;
		}

		if(Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			_Radius += 0.5f;
			_Radius = Mathf.Min(_Radius, 10.0f);

			sync(_Rot);
		}

		if(Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			_Radius -= 0.5f;
			_Radius = Mathf.Max(_Radius, 1.5f);

			sync(_Rot);
		}
	}
}
