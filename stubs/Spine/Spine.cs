// Plain stand-in for the Spine runtime (skeletal animation; no renderer here): skeleton data whose
// animations (name, duration), slots and skin the host builds, and animation tracks that advance
// each frame, fire Complete when an animation ends and start queued entries after their delay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class SlotData
    {
        public string name;
        public SlotData(string name) { this.name = name; }
    }

    public class Attachment
    {
        public string Name;
        public Attachment(string name) { Name = name; }
        public Attachment Copy() => (Attachment)MemberwiseClone();
    }

    public interface IHasRendererObject
    {
        object RendererObject { get; set; }
    }

    public class RegionAttachment : Attachment, IHasRendererObject
    {
        public RegionAttachment(string name) : base(name) { }
        public object RendererObject { get; set; }
    }

    public class VertexAttachment : Attachment
    {
        public int[] bones;
        public VertexAttachment(string name) : base(name) { }
    }

    public enum TransformMode { Normal, NoRotationOrReflection, NoScale, NoScaleOrReflection, OnlyTranslation }

    public class Skin
    {
        private readonly Dictionary<(int, string), Attachment> mAttachments = new Dictionary<(int, string), Attachment>();
        public string Name;
        public Skin(string name) { Name = name; }
        public void SetAttachment(int slotIndex, string name, Attachment attachment) => mAttachments[(slotIndex, name)] = attachment;
        public Attachment GetAttachment(int slotIndex, string name) => mAttachments.TryGetValue((slotIndex, name), out Attachment a) ? a : null;
        internal void FindNamesForSlot(int slotIndex, List<string> names) => names.AddRange(mAttachments.Keys.Where(k => k.Item1 == slotIndex).Select(k => k.Item2));
        internal void FindAttachmentsForSlot(int slotIndex, List<Attachment> attachments) => attachments.AddRange(mAttachments.Where(p => p.Key.Item1 == slotIndex).Select(p => p.Value));
    }

    public class SkeletonData
    {
        public List<Animation> animations = new List<Animation>();
        public List<SlotData> slots = new List<SlotData>();
        public Skin defaultSkin = new Skin("default");
        public Animation FindAnimation(string animationName) => animations.FirstOrDefault(a => a.name == animationName);
        public int FindSlotIndex(string slotName) => slots.FindIndex(s => s.name == slotName);
    }

    public class Skeleton
    {
        public SkeletonData data;
        /// <summary>The animation and time last posed onto the skeleton (null: setup pose).</summary>
        public string posedAnimation;
        public float posedTime;
        public Skeleton(SkeletonData data) { this.data = data; }
        public SkeletonData Data => data;
        /// <summary>The skeleton's own skin (null: none); attachments not in it come from the data's default skin.</summary>
        public Skin Skin { get; set; }
        public Attachment GetAttachment(int slotIndex, string attachmentName) => Skin?.GetAttachment(slotIndex, attachmentName) ?? data.defaultSkin.GetAttachment(slotIndex, attachmentName);
        public void SetBonesToSetupPose() => posedAnimation = null;
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float Delay;
        public float TrackTime;
        public float TrackLast = -1;
        public event AnimationState.TrackEntryDelegate Complete;
        internal void OnComplete() => Complete?.Invoke(this);
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        private readonly SkeletonData mData;
        private readonly Dictionary<int, List<TrackEntry>> mTracks = new Dictionary<int, List<TrackEntry>>();

        public AnimationState(SkeletonData data) { mData = data; }

        public TrackEntry GetCurrent(int trackIndex) => Track(trackIndex).FirstOrDefault();

        private List<TrackEntry> Track(int index)
        {
            if (!mTracks.TryGetValue(index, out List<TrackEntry> track))
                mTracks[index] = track = new List<TrackEntry>();
            return track;
        }

        private TrackEntry Entry(string animationName, bool loop)
        {
            Animation animation = mData.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName);
            return new TrackEntry { Animation = animation, Loop = loop };
        }

        public void ClearTrack(int trackIndex) => Track(trackIndex).Clear();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            List<TrackEntry> track = Track(trackIndex);
            track.Clear();
            TrackEntry entry = Entry(animationName, loop);
            track.Add(entry);
            return entry;
        }

        /// <summary>A delay of 0 or less counts from the end of the entry before it.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            List<TrackEntry> track = Track(trackIndex);
            TrackEntry entry = Entry(animationName, loop);
            TrackEntry last = track.LastOrDefault();
            // This stub has no mixing, so no mix duration is taken off. Spine subtracts the mix
            // time set between the two animations.
            entry.Delay = last != null && delay <= 0 ? Math.Max(last.Animation.duration + delay, 0) : delay;
            track.Add(entry);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (List<TrackEntry> track in mTracks.Values.ToList())
            {
                if (track.Count == 0)
                    continue;
                TrackEntry current = track[0];
                float before = current.TrackTime;
                current.TrackTime += delta;
                float duration = current.Animation.duration;
                // In this stub a zero-length animation completes only on its first update. In
                // Spine, a looping one completes on every update.
                bool ended = duration <= 0 ? before == 0 : current.Loop
                    ? Math.Floor(current.TrackTime / duration) > Math.Floor(before / duration)
                    : before < duration && current.TrackTime >= duration;
                bool wasApplied = current.TrackLast >= 0;
                current.TrackLast = current.TrackTime;
                if (ended)
                    current.OnComplete();
                if (track.Count > 1 && track[0] == current && wasApplied && current.TrackTime >= track[1].Delay)
                {
                    track[1].TrackTime = current.TrackTime - track[1].Delay;
                    track.RemoveAt(0);
                }
            }
        }
    }

    public static class SkeletonExtensions
    {
        public static bool IsWeighted(this VertexAttachment va) => va.bones != null && va.bones.Length > 0;
        public static bool IsRenderable(this Attachment a) => a is IHasRendererObject;
        public static bool InheritsRotation(this TransformMode mode) => mode != TransformMode.NoRotationOrReflection && mode != TransformMode.OnlyTranslation;
        public static bool InheritsScale(this TransformMode mode) => mode == TransformMode.Normal || mode == TransformMode.NoRotationOrReflection;

        public static void PoseSkeleton(this Animation animation, Skeleton skeleton, float time, bool loop = false)
        {
            // Only records the animation and time, while Spine applies the animation's timelines
            // to the skeleton's bones and slots.
            skeleton.posedAnimation = animation.name;
            skeleton.posedTime = loop && animation.duration > 0 ? time % animation.duration : Math.Min(time, animation.duration);
        }

        public static void SetKeyedItemsToSetupPose(this Animation animation, Skeleton skeleton)
        {
            if (skeleton.posedAnimation == animation.name)
                skeleton.posedAnimation = null;
        }

        /// <summary>Lets entries queued after this one start before it has been applied once.</summary>
        public static void AllowImmediateQueue(this TrackEntry trackEntry)
        {
            if (trackEntry.TrackLast < 0)
                trackEntry.TrackLast = 0;
        }

        public static void FindNamesForSlot(this Skin skin, string slotName, SkeletonData skeletonData, List<string> results)
        {
            skin.FindNamesForSlot(skeletonData.FindSlotIndex(slotName), results);
        }

        public static void FindAttachmentsForSlot(this Skin skin, string slotName, SkeletonData skeletonData, List<Attachment> results)
        {
            skin.FindAttachmentsForSlot(skeletonData.FindSlotIndex(slotName), results);
        }
    }
}

namespace Spine.Unity
{
    /// <summary>A skeleton on a GameObject; its tracks advance by Time.deltaTime every frame.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonData skeletonData;
        [NonSerialized] private Skeleton mSkeleton;
        [NonSerialized] private AnimationState mState;

        public Skeleton Skeleton => mSkeleton ??= new Skeleton(skeletonData);
        public Skeleton skeleton => Skeleton;
        public AnimationState AnimationState => mState ??= new AnimationState(skeletonData);

        void Update() => AnimationState.Update(Time.deltaTime);
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonData skeletonData;
        [NonSerialized] private Skeleton mSkeleton;
        public Skeleton Skeleton => mSkeleton ??= new Skeleton(skeletonData);
    }
}
