// Stand-in for Unity's Animation, Animator, ParticleSystem and Cloth (with ClothSphereColliderPair and
// SphereCollider): state only, nothing is animated, emitted or simulated.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop() { playing = null; }
    }

    public class Animator : Behaviour
    {
        // The state last asked for.
        string state;

        public void Play(string stateName) { state = stateName; }
    }

    public class ParticleSystem : Component
    {
        // A looping system that plays on awake plays while its object is active.
        public bool isPlaying { get { return gameObject.activeInHierarchy; } }
    }

    public class SphereCollider : Component { }

    public struct ClothSphereColliderPair
    {
        public SphereCollider first;
    }

    public class Cloth : Component
    {
        ClothSphereColliderPair[] m_SphereColliders = new ClothSphereColliderPair[0];

        // Read and written as copies, like Unity's.
        public ClothSphereColliderPair[] sphereColliders
        {
            get { return (ClothSphereColliderPair[])m_SphereColliders.Clone(); }
            set { m_SphereColliders = value == null ? new ClothSphereColliderPair[0] : (ClothSphereColliderPair[])value.Clone(); }
        }
    }
}
