// Stand-in for the Spine runtime (plug-in not rebuilt): SkeletonAnimation keeps what is set; animations are known by
// name on first lookup, each with a settable Duration (1 second unless set).
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public string AnimationName { get; set; }
        public bool loop;
        public float timeScale = 1;
    }
}

namespace Spine
{
    public class Animation
    {
        public string Name { get; internal set; }
        public float Duration { get; set; } = 1f;
    }

    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
        public Animation FindAnimation(string animationName)
        {
            if (animationName == null) return null;
            if (!animations.TryGetValue(animationName, out var a)) animations[animationName] = a = new Animation { Name = animationName };
            return a;
        }
    }

    public class AnimationStateData { public SkeletonData SkeletonData { get; } = new SkeletonData(); }
    public class AnimationState { public AnimationStateData Data { get; } = new AnimationStateData(); }
}
