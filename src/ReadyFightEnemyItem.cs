/*
 * Enemy card in the pre-match view. Awake finds its icon and number text, and SetInitializeThe
 * fills the number from TheMainNumerical and loads a random picture.
 */
using GameFrameWork;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class ReadyFightEnemyItem : MonoBehaviour
{
    private Image ImageIcon;
    private Text EnemyAttack;
    private void Awake()
    {
        ImageIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "Img4");
        EnemyAttack = UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "Text1");
    }
    public void SetInitializeThe(int index , int indexNum)
    {
        EnemyAttack.text = "" + BaseInstance<TheMainNumerical>.Instance.GetBroadcastContentConfg(index,indexNum);
        // Random.Range with int arguments excludes the upper bound, so the path runs from
        // "Atlas/chestPic/1.png" to "Atlas/chestPic/13.png".
        GetSprite("Atlas/chestPic/" + UnityEngine.Random.Range(1, 14) + ".png", ImageIcon);
    }
    public async Task<Sprite> GetSprite(string FillName, Image Img)
    {
        AsyncOperationHandle<Sprite> obj = await UIHelper.loadT<Sprite>(FillName);
        Img.sprite = obj.Result;
        return obj.Result;
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
