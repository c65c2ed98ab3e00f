using UnityEngine;

using DG.Tweening;
public class BloodPrafebAnim : MonoBehaviour
{

    public void PlayAnim( Transform ParentTrans)
    {
       
        // DOMoveY sets an absolute world Y. Both tweens last 0.1 seconds.
        transform.DOMoveY(0.5f, 0.1f);
        transform.DOScale(0.5f, 0.1f).OnComplete(()=> {
            // Reparenting to the pool node when scaling ends is what returns the text to the pool.
            transform.SetParent(ParentTrans);
        
        });
       
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
