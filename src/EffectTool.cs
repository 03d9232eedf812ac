/*
 * Base component whose virtual restart and stop only toggle the activeTool flag.
 */
using UnityEngine;

public class EffectTool : MonoBehaviour {
	public bool activeTool = true;

	/**重启功能(粒子系统重新播放、Transform重置等)*/
	public virtual void restart(){
		activeTool = true;
	}

	/**停止功能(粒子系统停止、回收等)*/
	public virtual void stop(){
		activeTool = false;
	}
}
