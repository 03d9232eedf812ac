/*
 * Plays a sprite-sheet animation on this object's renderer by moving the main texture's offset and
 * scale across a grid of uvAnimationTileX by uvAnimationTileY cells. With isFixed it shows one
 * frame set in Start; otherwise Update advances frames over time, once or looping.
 */
using UnityEngine;

public class EffectTS : EffectTool
{
	public enum PLAY_MODE{ONCE,LOOP}
	public PLAY_MODE _PlayMode;

	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 4;

	public int from = 1;
	public int to = 16;

	public float time = 1f;
	public bool isFixed;
	public int row;

	public bool reset = false;

	private float _timer;
	private int _totalFrame;

	public override void restart()
	{
		_timer = 0;
	}
	void Awake()
	{
		
	}
	void Start ()
	{
		// Converts the 1-based inclusive range to 0-based, e.g. 1..16 becomes 0..15 with
		// _totalFrame 15; Start mutates these public fields.
		from--;to--;
		_totalFrame = to - from;
		if(isFixed)
			setTex(from ,row);
	}
	
	void Update ()
	{
		if(reset)
		{
			restart();
			reset = false;
		}
		if(isFixed)
		{
			
		}
		else if (_PlayMode == PLAY_MODE.ONCE && _timer >= time)
		{
			return;
		}
		else
		{
			_timer += Time.deltaTime;

			// With from 0, _totalFrame 15, time 1 and _timer 0.5, 7.5 % 16 truncates to frame 7;
			// the modulo wraps LOOP playback.
			int k = from + (int)((_timer * _totalFrame / time) % (_totalFrame+1));
			setTex(k ,row);
		}
	}
	
	void setTex(int uIndex, int vIndex)
	{
		Vector2 size = new Vector2 (1f / uvAnimationTileX, 1f / uvAnimationTileY);
		int uIndex2 = uIndex % uvAnimationTileX;
		// Frame indices past a row's end spill into following rows: frame 7 with 4 columns gives
		// column 3, row+1.
		int vIndex2 = vIndex + uIndex  / uvAnimationTileX;
		// V is flipped so row 0 is the top strip, e.g. 4 rows and row 1 gives y 0.5.
		Vector2 offset = new Vector2 (uIndex2 * size.x, 1f - size.y - vIndex2 * size.y);
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer>().material.SetTextureScale ("_MainTex", size);    
	}
}
