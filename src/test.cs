/*
 * Empty UI form; Start, Update and OnGUI do nothing.
 */
using Csv;
using GameFrameWork;
using UnityEngine;

public class test : BaseUIForm
{
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnGUI()
    {

    }
}
