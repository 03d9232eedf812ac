/*
 * Reads keyboard input for a PlatformerCharacter2D on the same object and applies it as movement
 * on each physics step.
 */
using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	private PlatformerCharacter2D m_Character;
	private bool m_Jump;
	private bool crouch;
	private float h;
	private float y;
	private void Awake()
	{
		m_Character = GetComponent<PlatformerCharacter2D>();
	}
	private void Update()
	{
		// The jump press is latched until FixedUpdate uses it. GetKeyDown is true for only one
		// frame, and a physics step may not run in that frame.
		if (!m_Jump)
		{
			m_Jump = Input.GetKeyDown(KeyCode.Space);
		}
		// D wins over A, and horizontal input is fixed at half strength.
		if(Input.GetKey(KeyCode.D)){
			h=0.5f;
		}else if(Input.GetKey(KeyCode.A)){
			h=-0.5f;
		}else{
			h=0;
		}
		if(Input.GetKeyDown(KeyCode.S)){
			m_Character.Down();
		}
	}
	private void FixedUpdate()
	{
		crouch=Input.GetKey(KeyCode.LeftControl);
		m_Character.Move(h, crouch, m_Jump);
		m_Jump = false;
	}
}
