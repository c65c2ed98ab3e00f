/*
 * Holds a public flag and two GameObject lists for coin and diamond objects; its lifecycle hooks
 * and GetCoinsAnim have empty bodies, so calling them changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GetCoinAnddDaimondAnim : MonoBehaviour
{
    public bool IfShowNumAnim = false;
    List<GameObject> daimondList = new List<GameObject>();
    List<GameObject> coinList = new List<GameObject>();
    private void Awake()
    {
        
    }
    // Use this for initialization
    void Start()
    { }

    public void GetCoinsAnim(Vector3 startpos, int showNum, GameObject coinRoot, GameObject targetRoot, GameObject numRoot)
    {
        
    }
}
