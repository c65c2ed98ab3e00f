/*
 * Small lineup portrait. Awake finds the "Triangle1" marker and the "Img2" icon by child name,
 * Init loads a sprite by name into the icon, and setting IsTalking shows or hides the marker.
 */
using GameFrameWork;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

/// <summary>
/// 阵容小头像
/// </summary>
public class GamePlayerItemMag : MonoBehaviour
{
    private GameObject Triangle1;
    private Image Icon;
    private void Awake()
    {
        Triangle1 = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Triangle1").gameObject;
        Icon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img2");
    }
    public bool IsTalking
    {
        get
        {
            return false;
        }
        set
        {
            Triangle1.SetActive(value);
        }
    }
    /// <summary>
    /// Awaits the handle from UIHelper.loadT, assigns its Result to Img and returns the same
    /// sprite. Init starts this without awaiting it.
    /// </summary>
    public async Task<Sprite> GetSprite(string FillName , Image Img)
    {
        AsyncOperationHandle<Sprite> obj = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = obj.Result;
        return obj.Result;
    }
    public void Init(string name)
    {
        GetSprite(name, Icon);
    }
    void Update()
    {
    }
}
