/*
 * Board cell data: stop and extra-move flags, plus options that each hold candidate cards, a num
 * and the following cell.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FieldCell : MonoBehaviour
{
    public bool forceStop;
    public bool additionalMove;
    public List<FieldCellOption> nextCells = new List<FieldCellOption>{new FieldCellOption()};

    [Serializable]
    public class FieldCellOption
    {
        public List<BaseCard> cards = new List<BaseCard>{null};
        public int num = 1;
        public FieldCell nxtCell;

        /// <summary>
        /// With a host, this copies its fields. The cards list is assigned by reference, so both
        /// options share one list.
        /// </summary>
        public FieldCellOption(FieldCellOption host = null)
        {
            if (host == null) return;
            cards = host.cards;
            num = host.num;
            nxtCell = host.nxtCell;
        }
    }
}
