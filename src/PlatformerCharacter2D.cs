using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 2D character controller. It allows up to two jumps before landing again. It drops through
/// platforms by disabling its own collider and ignoring the platform it stood on until it lands on
/// another.
/// </summary>
public class PlatformerCharacter2D : MonoBehaviour
{
	/// <summary>
	/// Grounded when any ground-layer collider other than our own overlaps a 0.2 circle at
	/// GroundCheck; the ceiling check uses a far smaller circle.
	/// </summary>
	const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
	const float k_CeilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up

	[SerializeField]
	bool m_AirControl = false; // Whether or not a player can steer while jumping;
	[SerializeField]
	LayerMask m_WhatIsGround; // A mask determining what is ground to the character

	private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
	private bool m_Grounded;            // Whether or not the player is grounded.
	private Transform m_CeilingCheck;   // A position marking where to check for ceilings
	[SerializeField]
	private float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
	[SerializeField]
	private float m_JumpForce = 400f;
	[Range(0, 1)]
	[SerializeField]
	private float m_CrouchSpeed = .36f;  // Amount of maxSpeed applied to crouching movement. 1 = 100%


	private Animator m_Anim;            // Reference to the player's animator component.
	private Rigidbody2D m_Rigidbody2D;
	private CircleCollider2D boxCollider;

	bool jumping;
	private float vY;
	int Jcount;
	private bool down;
	private float downTime;
	GameObject lastGo;
	GameObject downGo;
	public GameObject groupGo;

	private bool m_FacingRight = true;  // For determining which way the player is currently facing.

	/// <summary>
	/// GroundCheck and CeilingCheck must be child objects with these exact names, or FixedUpdate
	/// and Move hit a null Transform.
	/// </summary>
	void Awake ()
	{
		// Setting up references.
		m_GroundCheck = transform.Find ("GroundCheck");
		m_CeilingCheck = transform.Find ("CeilingCheck");
		m_Anim = GetComponent<Animator> ();
		m_Rigidbody2D = GetComponent<Rigidbody2D> ();
		boxCollider = GetComponent<CircleCollider2D> ();
	}



	void FixedUpdate ()
	{

		// Cleared every physics step and only set back by the loop below, so Move sees the result
		// of the last FixedUpdate.
		m_Grounded = false;
		// The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
		// This can be done using layers instead but Sample Assets will not overwrite your project settings.
		Collider2D[] colliders = Physics2D.OverlapCircleAll (m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
		for (int i = 0; i < colliders.Length; i++) {


			// Skips our own collider and the platform being dropped through. Skips everything
			// while still rising from a jump, so the jump is not undone by the ground it left
			// from.
			if (colliders [i].gameObject != gameObject && colliders [i].gameObject != downGo && !jumping) {


				// Landing gives back both jumps.
				Jcount = 0;
				if (lastGo != colliders [i].gameObject) {
					lastGo = colliders [i].gameObject;
				}
				m_Grounded = true;
				// Landing ends any drop-through and turns the collider back on.
				setDownFlag (false);

			}
		}
	


		m_Anim.SetBool ("Ground", m_Grounded);

		m_Anim.SetFloat ("vSpeed", m_Rigidbody2D.velocity.y);

		// The collider stays off while rising so the character passes up through platforms. It
		// comes back on once vertical speed turns negative, so it can land on the way down.
		if (jumping) {
			if (m_Rigidbody2D.velocity.y < 0) {
				boxCollider.enabled = true;
				jumping = false;
			}
		}

	}

	/// <summary>
	/// true remembers the last platform stood on as the one to ignore and turns the collider off.
	/// false forgets it and turns the collider on.
	/// </summary>
	void setDownFlag(bool bo)
	{
		if (bo) {
			downGo = lastGo;


			down = true;
			boxCollider.enabled = false;
		} else {
			down = false;
			downGo = null;
			boxCollider.enabled = true;
		}


	}



	public void Down()
	{
		// Only drops from the ground, and never through groupGo.
		if (!m_Grounded || lastGo == groupGo)
			return;
		setDownFlag (true);
		
		m_Rigidbody2D.velocity = new Vector2 (m_Rigidbody2D.velocity.x, 0.5f);
	}

	


	public void Move (float move, bool crouch, bool jump)
	{
		       
		
		// If crouching, check to see if the character can stand up
		if (!crouch && m_Anim.GetBool ("Crouch")) {
			// If the character has a ceiling preventing them from standing up, keep them crouching
			if (Physics2D.OverlapCircle (m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround) != null) {
				// A ceiling overlap keeps the crouch even when no crouch input is given.
				crouch = true;
			}
		}
		
		// Set whether or not the character is crouching in the animator
		m_Anim.SetBool ("Crouch", crouch);
		
		//only control the player if grounded or airControl is turned on
		if (m_Grounded || m_AirControl) {
			// Reduce the speed if crouching by the crouchSpeed multiplier
			move = (crouch ? move * m_CrouchSpeed : move);
			
			// The Speed animator parameter is set to the absolute value of the horizontal input.
			m_Anim.SetFloat ("Speed", Mathf.Abs (move));
			
			// Move the character
			m_Rigidbody2D.velocity = new Vector2 (move * m_MaxSpeed, m_Rigidbody2D.velocity.y);
			
			// If the input is moving the player right and the player is facing left...
			if (move > 0 && !m_FacingRight) {
				// ... flip the player.
				Flip ();
			} 
			// Otherwise if the input is moving the player left and the player is facing right...
			else if (move < 0 && m_FacingRight) {
				// ... flip the player.
				Flip ();
			}
		}
		// If the player should jump...
		if (jump && Jcount < 2) {
			
			
			
			// Must come before the collider is disabled, because clearing the drop flag turns the
			// collider back on.
			setDownFlag (false);
			jumping = true;
			
			boxCollider.enabled = false;
			
			Jcount += 1;
			
			
			m_Grounded = false;
			m_Anim.SetBool ("Ground", false);


			
			// Sets vertical speed to 15 outright, so the second jump launches at the same speed
			// even while falling.
			m_Rigidbody2D.velocity = new Vector2 (m_Rigidbody2D.velocity.x, 15f);
			
			

		}
	}

	
	/// <summary>
	/// Negating the x scale also mirrors child objects; two calls restore the original facing.
	/// </summary>
	void Flip ()
	{
		// Switch the way the player is labelled as facing.
		m_FacingRight = !m_FacingRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
