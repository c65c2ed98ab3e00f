// Stand-in for Unity's Animator: it keeps the state last played; no animation is drawn.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state;

        public void Play(string stateName) { state = stateName; }
    }
}
