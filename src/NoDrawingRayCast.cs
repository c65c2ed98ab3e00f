/*
 * A UI graphic that builds no mesh and ignores dirty marks, so it draws nothing yet stays a
 * raycast target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoDrawingRayCast : Graphic
{
    override public void SetMaterialDirty() { }
    override public void SetVerticesDirty() { }

    protected override void OnFillVBO(List<UIVertex> vbo)
    {
        vbo.Clear();
    }
}
