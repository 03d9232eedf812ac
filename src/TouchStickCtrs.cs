/*
 * Connects EasyJoystick events to values that can be polled, for a left and a right on-screen
 * stick. ShowTouch finds the object named leftStick, records its offset and anchor in static
 * fields, and subscribes the move handlers. HideTouch hides the stick and unsubscribes. The
 * handlers store each stick's axis and an active flag, which GetMoving, GetRotate and the GetIs
 * methods return.
 */
using UnityEngine;
using UnityEngine.Events;

public class TouchStickCtrs  :Singleton<TouchStickCtrs> {
	private GameObject LeftStick;
	public static EasyJoystick joy;
	public static Vector2 JoystickPositionOffset;//位置
	public static EasyJoystick.JoystickAnchor joystickAnchor;//锚点
	private Vector2 moveLeft;
	private Vector2 moveRight;
	private bool moveLeftState=false;
	private bool moveRightState=false;
	public TouchStickCtrs(){
		// If no leftStick object exists yet, nothing is subscribed until ShowTouch is called
		// again.
		ShowTouch();
	}
	public void HideTouch(){
		if(LeftStick==null){
			LeftStick=GameObject.Find("leftStick");
		}
		if(LeftStick==null){
			return;
		}
		LeftStick.GetComponent<EasyJoystick>().visible=false;
		OnDisable();
	}
	public void ShowTouch(){
		LeftStick=GameObject.Find("leftStick");
		if(LeftStick==null){
			return;
		}
		joy=LeftStick.GetComponent<EasyJoystick>();
		JoystickPositionOffset=joy.JoystickPositionOffset;
		joystickAnchor=joy.JoyAnchor;
		if(LeftStick==null){
			return;
		}
		LeftStick.GetComponent<EasyJoystick>().visible=true;
		// Unsubscribing first keeps the handlers from being added twice when ShowTouch runs more
		// than once.
		OnDisable();
		OnEnable();
	}
	void OnEnable(){
		EasyJoystick.On_JoystickMove+=OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd+=OnJoystickMoveEnd;
	}
	void OnDisable(){
		EasyJoystick.On_JoystickMove-=OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=OnJoystickMoveEnd;
	}
	void OnDestroy() { // 卸载事件
		EasyJoystick.On_JoystickMove-=OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=OnJoystickMoveEnd;
	}
	/// <summary>
	/// Clears only the active flag and keeps the last axis, so GetMoving still returns the old
	/// vector after release. Callers should check GetIsLeftMove.
	/// </summary>
	void OnJoystickMoveEnd(MovingJoystick move){
		if(move.joystickName=="leftStick"){
			moveLeftState=false;
		}
		if(move.joystickName=="rightStick"){
			moveRightState=false;
		}
	}
	// 接收摇杆事件
	void OnJoystickMove(MovingJoystick move){
		// Events from sticks with any other name are ignored.
		if (move.joystickName == "leftStick") {
			moveLeft.x = move.joystickAxis.x;
			moveLeft.y = move.joystickAxis.y;
			moveLeftState=true;
		}
		if (move.joystickName == "rightStick") {
			moveRight.x = move.joystickAxis.x;
			moveRight.y = move.joystickAxis.y;
			moveRightState=true;
		}
	}
	public Vector2 GetMoving(){
		return moveLeft;
	}
	public Vector2 GetRotate(){
		return moveRight;
	}
	public bool GetIsLeftMove(){
		return moveLeftState;
	}
	public bool GetIsRightMove(){
		return moveRightState;
	}
}
