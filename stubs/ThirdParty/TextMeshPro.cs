// Stand-in for TextMeshPro (TMPro): the 3D text keeps its string; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
