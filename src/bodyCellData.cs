/*
 * Scroll cell that unwraps its cellDataArgs payload and passes the bodyCellDataArg to the sibling
 * bodyObj.
 */
using UnityEngine;

public class bodyCellData :  ScrollCell{

	cellDataArgs cellArgs;
	public override void configureCellData()
	{
        cellArgs = (cellDataArgs)this.DataObject;
        bodyCellDataArg cellData = (bodyCellDataArg)cellArgs.data;

        GetComponent<bodyObj>().Init(cellData);
    }

}
