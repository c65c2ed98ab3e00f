/*
 * Positions one scroll item: setting Index gets the position from the ScrollContent given through
 * WarpContent, renames the object, raises OnInitializeItem, adjusts the position and hands the
 * index to ItemBase.SetIndex.
 */
using UnityEngine;

/// <summary>
/// 每一个Item的索引。赋值进来，更改当前item的显示
/// </summary>
public class ScrollItem : MonoBehaviour
{
    int _index;
    ScrollContent _scrollContent;
    
    private void OnDestroy()
    {
        _scrollContent = null;
    }

    /// <summary>
    /// Must be set before a non-negative Index is assigned, because the Index setter dereferences
    /// it.
    /// </summary>
    public ScrollContent WarpContent
    {
        set
        {
            _scrollContent = value;
        }
    }

    public int Index
    {
        get { return _index; }
        set
        {
            _index = value;
            // A negative index is stored, but the item is not renamed, moved or initialized.
            if (_index < 0)
                return;

            var pos = _scrollContent.GetLocalPositionByIndex(_index);

            // Pads single digits so names sort in order: 7 becomes "07", 12 stays "12".
            gameObject.name = _index < 10 ? "0" + _index : _index + "";
            //call interface
            if (null != _scrollContent.OnInitializeItem && _index >= 0)
                _scrollContent.OnInitializeItem(gameObject, _index);
            // A 4:3 screen such as 1024x768 satisfies width*3 == height*4 and takes the else
            // branch, which shifts by half a cell width and half the content height.
            if (Screen.width * 3 != Screen.height * 4)
            {
                transform.localPosition = pos;
            }
            else
            {
                transform.localPosition = new Vector3(pos.x + 0.5f * _scrollContent.CellWidth, pos.y - 0.5f * _scrollContent.MyScrollContent.rect.height);
            }
            // A centred pivot overrides the earlier assignment and offsets by half the cell size
            // on both axes.
            if (this.GetComponent<RectTransform>().pivot == new Vector2(0.5f, 0.5f))
            {
                transform.localPosition = new Vector3(pos.x + 0.5f * _scrollContent.CellWidth, pos.y - 0.5f * _scrollContent.CellHeight);
            }
            // The item's GameObject needs an ItemBase component, or this call throws.
            transform.GetComponent<ItemBase>().SetIndex(_index);
        }
    }
}
