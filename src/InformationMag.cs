/*
 * On each enable, calls InitializeThe on every PlayerItemMag that GetComponentsInChildren found
 * under the Content child during Awake; items added later are not included.
 */
using UnityEngine;
using GameFrameWork;
using UI;
public class InformationMag: MonoBehaviour
{
    private PlayerItemMag[] playerItemMags;

    private void Awake()
    {
        Transform trans = UnityHelper.GetTheChildNodeComponetScripts<RectTransform>(gameObject, "Content");
        playerItemMags = trans.GetComponentsInChildren<PlayerItemMag>();
    }

    private void OnEnable()
    {
        foreach (PlayerItemMag item in playerItemMags)
        {
            item.InitializeThe();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
