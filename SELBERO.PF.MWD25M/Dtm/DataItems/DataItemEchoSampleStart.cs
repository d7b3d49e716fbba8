/*
 * Provides start and stop button items for sampling echo data through the business object's cyclic
 * echo array reader. Start turns the sample mode into a read count, clears the stored echo array
 * and enables the reader. For modes other than 0 and 1, Start also swaps the buttons so that Stop
 * is visible. Stop, and a released connection, disable the reader and bring Start back.
 */
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using CWGenericBase;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    /// <summary>
    /// The event start item for reading sample echo datas
    /// </summary>
    class DataItemEchoSampleStart : DataItem<int>
    {
        DtmBo m_Bo;

        public DataItemEchoSampleStart(System.Enum variable, DtmBo bo)
            : base(variable)
        {
            m_Bo = bo;
            ReadOnlyOffline = enumReadOnlyHandling.Disabled;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();

            int readcount = 0;
            // Mode 0 gives one read and mode 1 gives 50; any other mode keeps readcount at 0 and
            // is the only case that shows Stop here.
            int currmode = m_Bo.GetDataItem<int>(VAR.VarEchoSampleMode).Value;

            switch (currmode)
            {
                case 0:
                    {
                        readcount = 1;
                        break;
                    }
                case 1:
                    {
                        readcount = 50;
                        break;
                    }
                default:
                    {
                        m_Bo.GetDataItem(VAR.ButtonEchoSampleStop).IsVisible = true;
                        m_Bo.GetDataItem(VAR.ButtonEchoSampleStart).IsVisible = false;
                        break;
                    }
            }

            // The array is cleared before the reader is started, so a new read begins from an
            // empty value.
            m_Bo.GetDataItem<string>(VAR.VarEchoArray).ValueOnline = "";
            m_Bo.CyclicEchoArrayReader.StartCountDownRead(readcount);
            m_Bo.CyclicEchoArrayReader.Enabled = true;
        }
    }

    /// <summary>
    /// The end event item for reading sample echo datas
    /// </summary>
    class DataItemEchoSampleStop : DataItem<int>
    {
        DtmBo m_Bo;

        public DataItemEchoSampleStop(System.Enum variable, DtmBo bo)
            : base(variable)
        {
            m_Bo = bo;
            IsEnabledOffline = false;
            // Stop starts hidden and is disabled offline; it only becomes visible after Start is
            // used with a mode other than 0 or 1.
            IsVisible = false;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            m_Bo.CyclicEchoArrayReader.Enabled = false;
            m_Bo.GetDataItem(VAR.ButtonEchoSampleStop).IsVisible = false;
            m_Bo.GetDataItem(VAR.ButtonEchoSampleStart).IsVisible = true;
        }

        /// <summary>
        /// Releasing the connection stops the reader and resets the buttons, so the start button
        /// comes back after a disconnect.
        /// </summary>
        public override void OnCommunicationReleased()
        {
            base.OnCommunicationReleased();
            m_Bo.CyclicEchoArrayReader.Enabled = false;
            m_Bo.GetDataItem(VAR.ButtonEchoSampleStop).IsVisible = false;
            m_Bo.GetDataItem(VAR.ButtonEchoSampleStart).IsVisible = true;
        }
    }
}
