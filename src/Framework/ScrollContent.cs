/*
 * Builds grid cells by instantiating the item prefab under MyScrollContent, and gives each
 * ScrollItem its owner and an index. InitContent destroys every cell and rebuilds from startIndex,
 * while AddItem extends the grid up to a count. DelItem drops the last cell and renumbers the
 * rest. GetLocalPositionByIndex computes a cell's grid position from the content width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网格列表: 按数据数量克隆单元格预设(带 ScrollItem 与 ItemBase),按索引排布并刷新
/// </summary>
public class ScrollContent : MonoBehaviour
{
    /// <summary>单元格预设</summary>
    public GameObject item;
    /// <summary>内容节点</summary>
    public RectTransform MyScrollContent;
    public float CellWidth = 100, CellHeight = 100, CellWidthSpace, CellHeightSpace;
    /// <summary>单元格刷新时回调</summary>
    public Action<GameObject, int> OnInitializeItem;
    /// <summary>数据数量</summary>
    public int _dataCount;

    private readonly List<ScrollItem> cells = new List<ScrollItem>();

    /// <summary>按数量重建单元格,从 startIndex 开始</summary>
    public void InitContent(int count, int startIndex = 0)
    {
        foreach (ScrollItem cell in cells) Destroy(cell.gameObject);
        cells.Clear();
        // Resetting the count lets AddItem start over; with count 10 and startIndex 4, it creates
        // cells 4–9 and _dataCount becomes 10.
        _dataCount = 0;
        AddItem(count, startIndex);
    }

    /// <summary>增加单元格到 newCount 个</summary>
    public void AddItem(int newCount)
    {
        // Continues from _dataCount, so AddItem(8) after 5 cells creates indices 5–7; a newCount
        // at or below _dataCount adds nothing.
        AddItem(newCount, _dataCount);
    }

    private void AddItem(int newCount, int startIndex)
    {
        for (int i = startIndex; i < newCount; i++)
        {
            ScrollItem cell = Instantiate(item, MyScrollContent).GetComponent<ScrollItem>();
            cell.gameObject.SetActive(true);
            cell.WarpContent = this;
            cell.Index = i;
            cells.Add(cell);
        }
        _dataCount = Math.Max(_dataCount, newCount);
    }

    /// <summary>删除一个单元格,其余重新排布</summary>
    public void DelItem(int index)
    {
        if (index < 0 || index >= cells.Count) return;
        // The removed cell is always the last one and the rest are renumbered, so index only has
        // to be in range.
        Destroy(cells[cells.Count - 1].gameObject);
        cells.RemoveAt(cells.Count - 1);
        _dataCount--;
        UpdateItem();
    }

    /// <summary>刷新所有单元格</summary>
    public void UpdateItem()
    {
        // Reassigns Index 0 to Count-1, so cells built from a nonzero startIndex are renumbered
        // from 0.
        for (int i = 0; i < cells.Count; i++) cells[i].Index = i;
    }

    /// <summary>第 index 个单元格的位置(从左到右、从上到下)</summary>
    public Vector3 GetLocalPositionByIndex(int index)
    {
        // Columns are how many cell-plus-space widths fit in the width plus one space, with a
        // minimum of 1. With width 320, cell 100 and space 10 this gives 330/110 = 3 columns, and
        // index 4 lands at column 1, row 1, position (110, -110).
        int columns = Math.Max(1, (int)((MyScrollContent.rect.width + CellWidthSpace) / (CellWidth + CellWidthSpace)));
        return new Vector3(index % columns * (CellWidth + CellWidthSpace), -(index / columns) * (CellHeight + CellHeightSpace));
    }
}
