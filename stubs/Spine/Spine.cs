// Stand-in for Spine's Unity runtime (Spine, Spine.Unity): a SkeletonGraphic whose AnimationState records what plays.
namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex;
        public string Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        public TrackEntry Current { get; private set; }
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            Current = new TrackEntry { TrackIndex = trackIndex, Animation = animationName, Loop = loop };
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public AnimationState AnimationState = new AnimationState();
    }
}
