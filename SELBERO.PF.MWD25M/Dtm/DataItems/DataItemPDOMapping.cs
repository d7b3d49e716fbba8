/*
 * Keeps VarPDOMappingCount in step with the four PDO mapping slots. The count is the number of
 * leading nonzero slots, found by checking VarPDOMapping1 to 4 in order and stopping at the first
 * zero. It is recomputed on every UI change. On item changes it is recomputed only when persistent
 * data loads this item as 0.
 */
using System;

using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemPDOMapping : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemPDOMapping(DtmBo bo, Enum variable)
            : base(variable, 0, true)
        {
            ReadOnlyOnline = enumReadOnlyHandling.Hidden;
            m_Bo = bo;
        }


        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);

            if (Value == 0)
            {
                if (frompersistentdata)
                {
                    // Example: slots 5, 7, 0, 9 give a count of 2, because the scan stops at slot
                    // 3. Four nonzero slots keep the count at 4.
                    int iLastIndex = 4;
                    if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping1).Value == 0)
                    {
                        iLastIndex = 0;
                    }
                    else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping2).Value == 0)
                    {
                        iLastIndex = 1;
                    }
                    else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping3).Value == 0)
                    {
                        iLastIndex = 2;
                    }
                    else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping4).Value == 0)
                    {
                        iLastIndex = 3;
                    }
                    m_Bo.GetDataItem<int>(VAR.VarPDOMappingCount).Value = iLastIndex;
                }
            }
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            // Same scan as the persistent-load path. The count written here is what
            // DataItemPDOMappingCount uses to enable and clear the slots.
            int iLastIndex = 4;
            if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping1).Value == 0)
            {
                iLastIndex = 0;
            }
            else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping2).Value == 0)
            {
                iLastIndex = 1;
            }
            else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping3).Value == 0)
            {
                iLastIndex = 2;
            }
            else if (m_Bo.GetDataItem<int>(VAR.VarPDOMapping4).Value == 0)
            {
                iLastIndex = 3;
            }
            m_Bo.GetDataItem<int>(VAR.VarPDOMappingCount).Value = iLastIndex;
        }
    }
}
