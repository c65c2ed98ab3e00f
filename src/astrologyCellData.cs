/*
 * Scroll cell that unwraps its cellDataArgs payload and hands the astrologyCellDataArg to the
 * sibling astrologyObj.
 */
using UnityEngine;

public class astrologyCellData :  ScrollCell{

	cellDataArgs cellArgs;
	public override void configureCellData()
	{
        cellArgs = (cellDataArgs)this.DataObject;
        astrologyCellDataArg cellData = (astrologyCellDataArg)cellArgs.data;
        GetComponent<astrologyObj>().Init(cellData);
	}
}
