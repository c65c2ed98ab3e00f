// Stand-in for Unity's Animator: its default state plays while its object is active; nothing is animated.
namespace UnityEngine
{
    public class Animator : Behaviour { }
}
