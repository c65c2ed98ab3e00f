/*
 * Base component whose virtual SetIndex and Start do nothing unless overridden.
 */
using UnityEngine;
public class ItemBase :MonoBehaviour
{
   public virtual void SetIndex(int Index)
   { }

   protected virtual void Start()
   { }
}
