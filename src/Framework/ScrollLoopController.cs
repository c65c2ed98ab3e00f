/*
 * Lays out list cells in a ScrollRect. initWithData places one cell per data item in a row-major
 * grid under content, starting at slot used, and sets the content height to fit. A new cell is
 * created only when no idle one exists. initScroll resets used to 0 and scrolls to the top, so the
 * next initWithData overwrites cells from the beginning; calling initWithData again without it
 * appends after the existing items. Tools.setScrollAsync builds a controller once from an
 * Addressables prefab.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

/// <summary>列表单元格的数据</summary>
public class cellDataArgs
{
    public object data;
}

/// <summary>
/// 列表单元格: 控制器设好 DataObject 后调用 configureCellData
/// </summary>
public abstract class ScrollCell : MonoBehaviour
{
    public object DataObject;
    public abstract void configureCellData();
}

/// <summary>
/// 循环列表: 按数据从预设克隆单元格,依次排布在 ScrollRect 的 content 下;重设时复用已有单元格
/// </summary>
public class ScrollLoopController
{
    private ScrollRect scrollRect;
    private GameObject cellPrefab;
    private Vector2 offset;
    private float cellWidth;
    private readonly List<ScrollCell> cells = new List<ScrollCell>();
    private int used;

    public ScrollLoopController(ScrollRect scrollRect, GameObject cellPrefab, Vector2 offset, float cellWidth)
    {
        this.scrollRect = scrollRect;
        this.cellPrefab = cellPrefab;
        this.offset = offset;
        this.cellWidth = cellWidth;
    }

    /// <summary>重设: 回到顶部,单元格留待复用</summary>
    public void initScroll()
    {
        // Existing cells are kept; the next initWithData rewrites them from slot 0 and hides any
        // it does not use.
        used = 0;
        scrollRect.verticalNormalizedPosition = 1;
    }

    /// <summary>每条数据一个单元格,按行列排布(宽度放不下则换行)</summary>
    public void initWithData(List<cellDataArgs> list)
    {
        RectTransform content = scrollRect.content;
        Vector2 size = ((RectTransform)cellPrefab.transform).sizeDelta;
        // A positive cellWidth overrides the prefab's width; 0 keeps the prefab width.
        if (cellWidth > 0) size.x = cellWidth;
        // e.g. content 500 wide, cell 150, offset.x 10: 510/160 = 3 columns.
        int columns = Mathf.Max(1, (int)((content.rect.width + offset.x) / (size.x + offset.x)));
        foreach (cellDataArgs data in list)
        {
            // Instantiates only when every existing cell is already in use.
            if (used == cells.Count) cells.Add(Object.Instantiate(cellPrefab, content).GetComponent<ScrollCell>());
            ScrollCell cell = cells[used];
            cell.name = used.ToString();
            cell.gameObject.SetActive(true);
            ((RectTransform)cell.transform).anchoredPosition = new Vector2(used % columns * (size.x + offset.x), -(used / columns) * (size.y + offset.y));
            // The cell receives the cellDataArgs wrapper itself, not its data field.
            cell.DataObject = data;
            cell.configureCellData();
            used++;
        }
        // Cells past the last used slot are hidden, so leftovers from a longer list do not show.
        for (int i = used; i < cells.Count; i++) cells[i].gameObject.SetActive(false);
        // Rows round up: 7 items in 3 columns give (7+2)/3 = 3 rows, and the height is rows ×
        // (cell height + offset.y); the width is left unchanged.
        content.sizeDelta = new Vector2(content.sizeDelta.x, (used + columns - 1) / columns * (size.y + offset.y));
    }

    /// <summary>销毁所有单元格</summary>
    public void clearObj()
    {
        foreach (ScrollCell cell in cells) Object.Destroy(cell.gameObject);
        cells.Clear();
        used = 0;
    }
}

public static partial class Tools
{
    /// <summary>第一次使用时加载单元格预设并建立列表控制器,之后返回原来的</summary>
    public static async Task<ScrollLoopController> setScrollAsync(ScrollLoopController scroll, ScrollRect scrollRect, AssetReference cell, Vector2 offset, float cellWidth = 0)
    {
        // An existing controller is returned as it is, even when a different scrollRect or prefab
        // is passed.
        if (scroll != null) return scroll;
        // RuntimeKey is cast to string, so the reference's key must be a string.
        var handle = await UIHelper.loadT<GameObject>((string)cell.RuntimeKey);
        return new ScrollLoopController(scrollRect, handle.Result, offset, cellWidth);
    }
}
