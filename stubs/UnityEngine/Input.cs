// Stand-in for Unity's Input: the pointer's screen position (no device is read).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
    }
}
