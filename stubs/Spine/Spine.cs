// Stand-in for the Spine runtime (plug-in not rebuilt): SkeletonAnimation keeps what is set; every animation lasts 1 second.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public string AnimationName { get; set; }
        public bool loop;
        public float timeScale;
    }
}

namespace Spine
{
    public class Animation { public float Duration { get { return 1f; } } }
    public class SkeletonData { public Animation FindAnimation(string animationName) { return animationName == null ? null : new Animation(); } }
    public class AnimationStateData { public SkeletonData SkeletonData { get; } = new SkeletonData(); }
    public class AnimationState { public AnimationStateData Data { get; } = new AnimationStateData(); }
}
