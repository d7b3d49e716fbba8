/*
 * Holds how many PDO mapping slots are in use and applies that count to the four slots. Slots 2 to
 * 4 are enabled offline only when the count reaches the slot number minus one, and every slot
 * above the count is set to 0. A guard flag keeps a nested change on this item from repeating
 * these writes.
 */
using System;

using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemPDOMappingCount : DataItem<int>
    {
        private DtmBo m_Bo;
        /// <summary>
        /// True while OnItemChanged writes to the slots, so a nested call on this item during those
        /// writes skips the update.
        /// </summary>
        private bool m_ChangeBlocked = false;

        public DataItemPDOMappingCount(DtmBo bo, Enum variable)
            : base(variable, 2, true, 0)
        {
            ReadOnlyOnline = enumReadOnlyHandling.Hidden;
            m_Bo = bo;
        }

        public override void OnItemChanged(bool frompersistentdata)
        {
            base.OnItemChanged(frompersistentdata);
            if (m_ChangeBlocked == false)
            {
                m_ChangeBlocked = true;
                try
                {
                    int iCount = Value;
                    // Example: count 2 enables slots 2 and 3, disables slot 4, and zeroes slots 3
                    // and 4. Slot 3 is left empty but editable as the next one to fill.
                    m_Bo.GetDataItem<int>(VAR.VarPDOMapping2).IsEnabledOffline = (iCount >= 1);
                    m_Bo.GetDataItem<int>(VAR.VarPDOMapping3).IsEnabledOffline = (iCount >= 2);
                    m_Bo.GetDataItem<int>(VAR.VarPDOMapping4).IsEnabledOffline = (iCount >= 3);
                    // The nested checks zero every slot above the count, from slot 4 downwards. A
                    // count of 0 or less also zeroes slot 1.
                    if (iCount <= 3)
                    {
                        m_Bo.GetDataItem<int>(VAR.VarPDOMapping4).Value = 0;
                        if (iCount <= 2)
                        {
                            m_Bo.GetDataItem<int>(VAR.VarPDOMapping3).Value = 0;
                            if (iCount <= 1)
                            {
                                m_Bo.GetDataItem<int>(VAR.VarPDOMapping2).Value = 0;
                                if (iCount <= 0)
                                {
                                    m_Bo.GetDataItem<int>(VAR.VarPDOMapping1).Value = 0;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    // Cleared in finally, so an exception from a slot write does not leave this
                    // item blocked.
                    m_ChangeBlocked = false;
                }
            }
        }
    }
}
