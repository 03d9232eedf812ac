// Stand-in for Unity Standard Assets (not rebuilt): the camera rigs' target follower and the grayscale image effect.
using UnityEngine;

public abstract class AbstractTargetFollower : MonoBehaviour
{
    protected Transform m_Target;
    protected abstract void FollowTarget(float deltaTime);

    // As the original with its default settings: without an active target it takes the first active object tagged Player.
    void LateUpdate()
    {
        if (!m_Target || !m_Target.gameObject.activeSelf)
        {
            m_Target = null;
            foreach (var g in StandIn.AllObjects) if (g.inScene && g.tag == "Player") { m_Target = g.transform; break; }
        }
        if (m_Target) FollowTarget(Time.deltaTime);
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour { }
}
