/*
 * Polls mouse buttons and the scroll wheel on each GlobalTimer update into public flags, and
 * projects the cursor into the 3D scene on request.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MouseCtrs :Singleton<MouseCtrs> {
	public bool mouseLeft;
	public bool mouseRight;
	public bool mouseMiddle;
	private Vector3 leftPosition=new Vector3();
	public MouseCtrs(){
//		监听鼠标 UpdateCallBack
		SingletonMonoBehaviour<GlobalTimer>.Instance.update+=GetMouseClick;
	}
//	left
	private void GetMouseClick(float dt){
		// Flags are cleared on each poll, so they hold only the current frame's state. mouseMiddle
		// means the wheel moved this frame.
		this.mouseLeft=false;
		this.mouseRight=false;
		this.mouseMiddle=false;
		if(Input.GetMouseButton(0))
		{
			this.mouseLeft=true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			this.mouseLeft=false;
		}
//		right
		if(Input.GetMouseButton(1))
		{
			this.mouseRight=true;
		}
		if(Input.GetMouseButtonUp(1))
		{
			this.mouseRight=false;
		}
//		middle
		if(Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			this.mouseMiddle=true;
		}else{
			this.mouseMiddle=false;
		}
//		是否击中场景
		if(mouseLeft)
		{
			// Routes the left click as a UI click (false) or a scene click (true), depending on
			// whether the pointer is over a UI object.
			if(UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			//是否UI
			{
				MouseLeftIsSence(false);
			}else{
				MouseLeftIsSence(true);
			}
		}
	}
	private void MouseLeftIsSence(bool isSence)
	{
		
	}
	/// <summary>
	/// Casts a ray from the main camera through the cursor against 3D colliders. It returns
	/// Vector3.zero when nothing is hit, which cannot be told apart from a hit at the origin.
	/// </summary>
	public Vector3 getMouseLeftPosition()
	{
		leftPosition=Vector3.zero;
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit))
		{
			leftPosition=hit.point;
		}
		return leftPosition;
	}
}
