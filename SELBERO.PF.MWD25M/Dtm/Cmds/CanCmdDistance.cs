/*
 * Turns a two-byte distance reading from a CAN response into a number, a text with velocity and a
 * pipe-separated trend record, and while logging is on appends log records to a file. For each
 * reading one of four log modes decides whether to write it and whether it counts as a trigger
 * check. A triggered burst starts with a -1 marker record, then the buffered "before" readings,
 * and ends after a set number of "after" readings. State kept between calls (timer, last value,
 * before list, after count, last written record, burst flag, record counter) is used under one
 * lock and reset by the log-active item's change handler. That handler also picks the file format,
 * so until it has run, records are written as quoted CSV lines.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;

using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.PF.MWD25M.Dtm.Cmds
{
    using SELBERO.DTM.General;

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class CanCmdDistance: CanBaseCmd
	{
        /// <summary>
        /// Serializes the logging section of SetCmdData so two responses handled at the same time
        /// cannot interleave file writes or state updates.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// True when the log file extension is .csv; set together with m_XmlMode in
        /// ItemState_OfflineItemChanged. When both are false, records are written as name=value
        /// lines.
        /// </summary>
        private bool m_CsvMode = true;

        /// <summary>
        /// Texts shown in place of a distance for the reserved readings 0, 65534 and 65535.
        /// </summary>
        private string m_NoRadarStr = "no radar";
        private string m_NoTargetStr = "no target";
        private string m_BlindzoneStr = "target in blindzone";

        /// <summary>
        /// Looked up once in the constructor. m_ItemDistance comes from the var argument and the
        /// others from fixed VAR members.
        /// </summary>
        private DataItem<int> m_ItemDistance = null;
        private DataItem<string> m_ItemDistanceText = null;
        private DataItem<string> m_ItemDistanceTextSimple = null;
        private DataItem<string> m_ItemTrend = null;

        /// <summary>
        /// m_ItemState is nonzero while logging is on. m_ItemLogMode and m_ItemLogDateMode are
        /// looked up only if the log filename item exists, and m_ItemState only if the log mode
        /// item exists too. A null m_ItemState disables the whole logging path.
        /// </summary>
        private DataItem<int> m_ItemState = null;
        private DataItem<string> m_ItemFile = null;
        private DataItem<int> m_ItemLogMode = null;
        private DataItem<int> m_ItemLogDateMode = null;

        /// <summary>
        /// The velocity item holds tenths of m/s. The signal quality item is reduced to a 0-3
        /// bucket before it is trended or logged.
        /// </summary>
        private DataItem<int> m_ItemVelocity = null;
        private DataItem<int> m_ItemSignalQuality = null;

        /// <summary>
        /// Created by the first reading in time mode and set back to null when logging is switched
        /// off, so it measures time since the session's first reading.
        /// </summary>
        private PerformanceTime m_Timer = null;

        /// <summary>
        /// Recent readings kept as context ahead of a trigger, each as (time, distance, velocity in
        /// m/s, quality bucket), trimmed to the VarLogBefore count.
        /// </summary>
        private List<Tuple<DateTime, int, float, int>> m_BeforeList = null;
        /// <summary>
        /// Set when the log file ends in .xml. Every write then loads the whole file, appends to it
        /// and saves it again.
        /// </summary>
        private bool m_XmlMode = false;
        /// <summary>
        /// After-records written since the last triggered write; compared against VarLogAfter.
        /// </summary>
        private int m_AfterCount = 0;
        /// <summary>
        /// Distance of the previous reading seen while logging (after the no-echo substitution), or
        /// null for the first reading after a state change. The tolerance and limit modes compare
        /// against it.
        /// </summary>
        private int? m_LastMeasurementValue = null;
        /// <summary>
        /// Last record written. While it is non-null a burst is open and after-records or a closing
        /// marker can follow.
        /// </summary>
        private Tuple<DateTime, int, float, int> m_LastWriteValue = null;
        /// <summary>
        /// Replaces a raw reading of 53244 in logged records only. The distance, text and trend
        /// items still receive the raw value.
        /// </summary>
        private int m_NoEchoTrendValue = 0;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="index"></param>
        /// <param name="subindex"></param>
        /// <param name="var"></param>
        public CanCmdDistance(BaseBo bo, UInt16 index, byte subindex, Enum var, int noechotrendvalue)
            : base(bo, index, subindex, Convert.ToInt32(var))
        {
            m_NoEchoTrendValue = noechotrendvalue;

            // The caller chooses the distance item through var, unlike the other items, which are
            // fixed.
            m_ItemDistance = GetDataItem<int>(var);
            m_ItemDistanceText = GetDataItem<string>(VAR.VarDistanceText);
            m_ItemDistanceTextSimple = GetDataItem<string>(VAR.VarDistanceTextSimple);
            m_ItemTrend = GetDataItem<string>(VAR.VarTrendData);
            m_ItemVelocity = GetDataItem<int>(VAR.VarVelocity);
            m_ItemSignalQuality = GetDataItem<int>(VAR.VarSignalQuality);

            m_ItemFile = GetDataItem<string>(VAR.VarLogFilename);
            if (m_ItemFile != null)
            {
                m_ItemLogMode = GetDataItem<int>(VAR.VarLogMode);
                m_ItemLogDateMode = GetDataItem<int>(VAR.VarLogDateMode);
                if (m_ItemLogMode != null)
                {
                    m_ItemState = GetDataItem<int>(VAR.VarLogActive);
                    if (m_ItemState != null)
                    {
                        // Makes every switch of logging on or off reset the log state and re-read
                        // the file format.
                        m_ItemState.OfflineItemChanged += new Action<DataItem>(ItemState_OfflineItemChanged);
                    }
                }
            }

            // Created whether or not the logging items exist; the change handler clears it and the
            // logging path fills it.
            m_BeforeList = new List<Tuple<DateTime, int, float, int>>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected override bool SetCmdData(byte[] response)
        {
            // True for any response of at least two bytes, even when a file write fails. A null or
            // shorter response returns false and changes nothing.
            bool result = false;

            if ((response != null) && (response.Length >= 2))
            {
                // Reads the first two bytes as an unsigned 16-bit value in machine byte order, so
                // the distance is 0..65535. On a little-endian host, bytes 0x10 0x27 give 10000,
                // shown as "10000 mm".
                int distance = BitConverter.ToUInt16(response, 0);

                // An online value of 25 gives 2.5 m/s. The same fv goes into the text, the trend
                // record and the log record.
                float fv = (float)m_ItemVelocity.ValueOnline / 10f;
                // Starts as the raw distance. It is forced to 0 for the reserved readings so the
                // trend does not plot them as real distances.
                int trenddistance = distance;
                int trendsignalquality = 0;

                if (m_ItemDistance != null)
                {
                    m_ItemDistance.ValueOnline = distance;
                }

                if (m_ItemDistanceText != null)
                {
                    string value = "";
                    bool appendvelocity = true;

                    if (distance >= 0)
                    {
                        // The readings 0, 65535 and 65534 get fixed text, plot as 0 and show no
                        // velocity. Every other reading is shown in millimetres.
                        switch (distance)
                        {
                            case 0:
                                value = m_BlindzoneStr; // "target in blindzone";
                                trenddistance = 0;
                                appendvelocity = false;
                                break;
                            case 65535:
                                value = m_NoTargetStr; // "no target";
                                trenddistance = 0;
                                appendvelocity = false;
                                break;
                            case 65534:
                                value = m_NoRadarStr; // "no radar";
                                trenddistance = 0;
                                appendvelocity = false;
                                break;
                            default: value = distance.ToString() + " mm"; break;
                        }
                    }
                    else
                    {
                        // Any other distance shows the item's default text and plots as 0. Because
                        // appendvelocity stays true here, the velocity is still appended in this
                        // case.
                        value = m_ItemDistanceText.DefaultValueOnline;
                        trenddistance = 0;
                    }

                    {
                        // The simple text never carries velocity, while the full text becomes e.g.
                        // "1234 mm / 2.5 m/s". This ToString uses the current culture, so the
                        // decimal separator can be a comma, unlike the invariant trend record.
                        m_ItemDistanceTextSimple.ValueOnline = value;
                        if (appendvelocity)
                        {
                            value = value + " / " + fv.ToString("0.0") + " m/s";
                        }
                        m_ItemDistanceText.ValueOnline = value;
                    }
                }

                // Buckets the quality: below 5 gives 0, 5-9 gives 1, 10-14 gives 2, 15 and above
                // gives 3. For example, 12 gives 2.
                if (m_ItemSignalQuality.ValueOnline < 5)
                {
                    trendsignalquality = 0;
                }
                else if (m_ItemSignalQuality.ValueOnline < 10)
                {
                    trendsignalquality = 1;
                }
                else if (m_ItemSignalQuality.ValueOnline < 15)
                {
                    trendsignalquality = 2;
                }
                else
                {
                    trendsignalquality = 3;
                }

                // A single timestamp is shared by the trend item, the log record and the before
                // list, so they line up.
                DateTime date = DateTime.Now;

                if (m_ItemTrend != null)
                {
                    StringBuilder trend = new StringBuilder();

                    // Trend record format: timestamp|distance|velocity|quality, in invariant
                    // culture so the velocity always uses a point, e.g. "2.5".
                    trend.Append(date.ToString(@"yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    trend.Append("|");
                    trend.Append(trenddistance.ToString());
                    trend.Append("|");
                    trend.Append(fv.ToString("0.0", CultureInfo.InvariantCulture.NumberFormat));
                    trend.Append("|");
                    trend.Append(trendsignalquality.ToString());

                    m_ItemTrend.ValueOnline = trend.ToString();
                }

                // LOG-Datei schreiben
                if (m_ItemState != null)
                {
                    lock (m_LockObject)
                    {
                        // Readings are logged only while the log-active value is nonzero.
                        // Otherwise the record counter is reset, so the next session latches the
                        // date mode again.
                        if (m_ItemState.Value != 0)
                        {
                            bool write_value = false;
                            bool measurement_value = false;

                            // Mess-Wert ermitteln
                            if (distance == 53244)
                            {
                                // The substituted value is used from here on for the log record,
                                // the before list and m_LastMeasurementValue.
                                distance = m_NoEchoTrendValue;
                            }

                            // write_value means this reading is written. measurement_value means
                            // it is a trigger check: written, it can open a burst; not written, it
                            // counts toward the after-records.
                            switch (m_ItemLogMode.Value)
                            {
                                // Writes every reading with no trigger handling, so no markers or
                                // before-readings are written in this mode.
                                case (int)Enum_LogMode.LogMode_Off:          // log all measured values
                                    write_value = true;
                                    break;
                                case (int)Enum_LogMode.LogMode_Time:
                                    // The first reading starts the timer and is written as a
                                    // trigger. Readings inside the interval are written plainly.
                                    // Once VarLogTimeInterval x 100 ms has passed (e.g. 50 gives
                                    // 5000 ms), readings are trigger checks that are not written,
                                    // so only after-records follow and then logging is switched
                                    // off.
                                    if (m_Timer == null)
                                    {
                                        write_value = true;
                                        measurement_value = true;
                                        m_Timer = new PerformanceTime();
                                        m_Timer.SetStart();
                                    }
                                    else if (m_Timer.TimeElapstMS > (((double)GetDataItem<int>(VAR.VarLogTimeInterval).Value) * 100d))
                                    {
                                        measurement_value = true;
                                    }
                                    else
                                    {
                                        write_value = true;
                                    }
                                    break;
                                case (int)Enum_LogMode.LogMode_OnTolerance:
                                    // Every reading is a trigger check, but the first one after a
                                    // reset is never written because there is no previous value.
                                    // The comparison is with the previous reading, not the last
                                    // written one.
                                    measurement_value = true;

                                    if (m_LastMeasurementValue != null)
                                    {
                                        int toleranceunit = GetDataItem<int>(VAR.VarLogToleranceUnit).Value;
                                        int tolerancemode = GetDataItem<int>(VAR.VarLogToleranceMode).Value;

                                        float newvalue = (float)distance;
                                        float oldvalue = (float)m_LastMeasurementValue.Value;
                                        float deltavalue = GetDataItem<float>(VAR.VarLogToleranceValue).Value;

                                        // Scaled unit compares the absolute change: 1000 to 1012
                                        // with tolerance 10 is written. Any other unit compares
                                        // percent change: 1000 to 1020 is 2%, so it is written
                                        // when the tolerance is below 2. From a previous 0, any
                                        // nonzero reading is written.
                                        if (toleranceunit == (int)LogToleranceUnit.Scaled)
                                        {
                                            write_value = (Math.Abs(oldvalue - newvalue) > deltavalue);
                                        }
                                        else
                                        {
                                            if (oldvalue == 0f)
                                            {
                                                write_value = (newvalue != 0f);
                                            }
                                            else
                                            {
                                                write_value = (Math.Abs((newvalue - oldvalue) / oldvalue) * 100f > deltavalue);
                                            }
                                        }
                                    }

                                    break;
                                case (int)Enum_LogMode.LogMode_OnLimit:        // log if the input value crosses a limit
                                    {
                                        // Before the first reading the previous value counts as 0.
                                        // A Fixed trigger writes only on a crossing: from below
                                        // the limit when the new value is strictly above it,
                                        // otherwise when the new value is strictly below. With
                                        // limit 500, 480 to 520 is written but 520 to 530 is not.
                                        // Any other trigger writes every reading above the limit.
                                        int limitmode = GetDataItem<int>(VAR.VarLogLimitMode).Value;

                                        float newvalue = (float)distance;
                                        float oldvalue = 0f;

                                        float limitvalue = GetDataItem<float>(VAR.VarLogLimitValue).Value;

                                        if (m_LastMeasurementValue != null)
                                        {
                                            oldvalue = m_LastMeasurementValue.Value;
                                        }

                                        measurement_value = true;
                                        if (GetDataItem<int>(VAR.VarLogLimitTrigger).Value == (int)LogLimitTrigger.Fixed)
                                        {
                                            if (oldvalue < limitvalue)
                                            {
                                                write_value = (newvalue > limitvalue);
                                            }
                                            else
                                            {
                                                write_value = (newvalue < limitvalue);
                                            }
                                        }
                                        else
                                        {
                                            write_value = (newvalue > limitvalue);
                                        }
                                    }
                                    break;
                            }

                            // CSV-Datei schreiben
                            try
                            {
                                // Any exception from opening, loading or writing the file lands in
                                // the outer catch. The before list and last value are still
                                // updated afterwards.
                                if (write_value)
                                {
                                    Stream stream = null;
                                    StreamWriter writer = null;
                                    XmlDocument doc = null;
                                    XmlElement troot = null;

                                    // The date mode is latched with the session's first record
                                    // (counter still 0). Changing VarLogDateMode mid-session takes
                                    // effect only after logging is switched off and a reading has
                                    // reset the counter.
                                    if (m_NumCount == 0)
                                    {
                                        m_DateMode = m_ItemLogDateMode.Value;
                                    }

                                    // XML mode appends under the file's DtmData root and saves in
                                    // the finally block; other modes append lines through a
                                    // FileStream. The load happens before the inner try, so a
                                    // failed load skips that finally.
                                    if (m_XmlMode)
                                    {
                                        doc = new XmlDocument();
                                        doc.Load(m_ItemFile.Value);
                                        troot = doc.SelectSingleNode("DtmData") as XmlElement;
                                    }
                                    else
                                    {
                                        stream = new FileStream(m_ItemFile.Value, FileMode.Append, FileAccess.Write);
                                        writer = new StreamWriter(stream);
                                    }
                                    try
                                    {
                                        // bi defaults to the current reading. When before-readings
                                        // exist, the oldest of them supplies the time for the
                                        // start marker instead.
                                        Tuple<DateTime, int, float, int> bi = new Tuple<DateTime, int, float, int>(date, distance, fv, trendsignalquality);

                                        if (measurement_value)
                                        {
                                            if (m_BeforeList.Count > 0)
                                            {
                                                bi = m_BeforeList[0];
                                            }

                                            // The first triggered write of a burst writes a -1
                                            // marker 10 ms before the oldest buffered reading,
                                            // then every buffered reading. The current reading is
                                            // not in the list yet, so it is written once. Further
                                            // triggered writes skip this while m_Active stays
                                            // true.
                                            if (!m_Active)
                                            {
                                                m_Active = true;

                                                DateTime newdate = bi.Item1.AddMilliseconds(-10);

                                                if (m_XmlMode)
                                                {
                                                    WriteFileValue(doc, troot, newdate, -1, -1f, -1);
                                                }
                                                else
                                                {
                                                    WriteFileValue(writer, newdate, -1, -1f, -1);
                                                }

                                                foreach (var item in m_BeforeList)
                                                {
                                                    if (m_XmlMode)
                                                    {
                                                        WriteFileValue(doc, troot, item.Item1, item.Item2, item.Item3, item.Item4);
                                                    }
                                                    else
                                                    {
                                                        WriteFileValue(writer, item.Item1, item.Item2, item.Item3, item.Item4);
                                                    }
                                                }
                                            }
                                        }

                                        if (m_XmlMode)
                                        {
                                            WriteFileValue(doc, troot, date, distance, fv, trendsignalquality);
                                        }
                                        else
                                        {
                                            WriteFileValue(writer, date, distance, fv, trendsignalquality);
                                        }
                                        // Remembering the record and zeroing the after count opens
                                        // or extends the burst.
                                        m_LastWriteValue = new Tuple<DateTime, int, float, int>(date, distance, fv, trendsignalquality);
                                        m_AfterCount = 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                    finally
                                    {
                                        // The writer and stream are created together, so a
                                        // non-null stream means a writer too. Closing the writer
                                        // flushes the appended line.
                                        if (stream != null)
                                        {
                                            writer.Close();
                                            stream.Close();
                                            stream.Dispose();
                                        }
                                        if (doc != null)
                                        {
                                            // Writes the modified document back so the appended
                                            // Item element reaches the file.
                                            doc.Save(m_ItemFile.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    // A trigger check that was not written while a burst is open.
                                    // After-records are written until m_AfterCount reaches
                                    // VarLogAfter, then the burst ends. With VarLogAfter 3, three
                                    // readings are written and the fourth ends the burst.
                                    if (measurement_value && (m_LastWriteValue != null))
                                    {
                                        int valueafter = GetDataItem<int>(VAR.VarLogAfter).Value;
                                        if (valueafter > 0)
                                        {
                                            if (m_AfterCount < valueafter)
                                            {
                                                Stream stream = null;
                                                StreamWriter writer = null;
                                                XmlDocument doc = null;
                                                XmlElement troot = null;

                                                if (m_XmlMode)
                                                {
                                                    doc = new XmlDocument();
                                                    doc.Load(m_ItemFile.Value);
                                                    troot = doc.SelectSingleNode("DtmData") as XmlElement;
                                                }
                                                else
                                                {
                                                    stream = new FileStream(m_ItemFile.Value, FileMode.Append, FileAccess.Write);
                                                    writer = new StreamWriter(stream);
                                                }
                                                try
                                                {
                                                    if (m_XmlMode)
                                                    {
                                                        WriteFileValue(doc, troot, date, distance, fv, trendsignalquality);
                                                    }
                                                    else
                                                    {
                                                        WriteFileValue(writer, date, distance, fv, trendsignalquality);
                                                    }
                                                    m_LastWriteValue = new Tuple<DateTime, int, float, int>(date, distance, fv, trendsignalquality);
                                                    m_AfterCount++;
                                                }
                                                catch (Exception ex)
                                                {
                                                    throw ex;
                                                }
                                                finally
                                                {
                                                    if (stream != null)
                                                    {
                                                        writer.Close();
                                                        stream.Close();
                                                        stream.Dispose();
                                                    }
                                                    if (doc != null)
                                                    {
                                                        doc.Save(m_ItemFile.Value);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The burst ends, so the next triggered write starts
                                                // a new one with a marker and the before list. In
                                                // time mode, logging is also switched off.
                                                m_Active = false;

                                                if (m_ItemLogMode.Value == (int)Enum_LogMode.LogMode_Time)
                                                {
                                                    m_ItemState.Value = 0;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With VarLogAfter at 0 or below, the first unwritten
                                            // trigger check ends the burst at once.
                                            m_Active = false;

                                            if (m_ItemLogMode.Value == (int)Enum_LogMode.LogMode_Time)
                                            {
                                                m_ItemState.Value = 0;
                                            }
                                        }
                                    }
                                    else if (m_LastWriteValue != null)
                                    {
                                        // Reached when neither flag was set, which among the
                                        // handled modes only happens for a log mode value matching
                                        // none of the four cases. The closing -1 marker gets a
                                        // time 10 ms after the last written record.
                                        DateTime newdate = m_LastWriteValue.Item1.AddMilliseconds(10);

                                        Stream stream = null;
                                        StreamWriter writer = null;
                                        XmlDocument doc = null;
                                        XmlElement troot = null;

                                        if (m_XmlMode)
                                        {
                                            doc = new XmlDocument();
                                            doc.Load(m_ItemFile.Value);
                                            troot = doc.SelectSingleNode("DtmData") as XmlElement;
                                        }
                                        else
                                        {
                                            stream = new FileStream(m_ItemFile.Value, FileMode.Append, FileAccess.Write);
                                            writer = new StreamWriter(stream);
                                        }
                                        try
                                        {
                                            if (m_XmlMode)
                                            {
                                                WriteFileValue(doc, troot, newdate, -1, -1f, -1);
                                            }
                                            else
                                            {
                                                WriteFileValue(writer, newdate, -1, -1f, -1);
                                            }
                                            m_AfterCount++;
                                        }
                                        catch (Exception ex)
                                        {
                                            throw ex;
                                        }
                                        finally
                                        {
                                            if (stream != null)
                                            {
                                                writer.Close();
                                                stream.Close();
                                                stream.Dispose();
                                            }
                                            if (doc != null)
                                            {
                                                doc.Save(m_ItemFile.Value);
                                            }
                                        }

                                        // Clearing the last record closes the burst, so the marker
                                        // is written only once.
                                        m_LastWriteValue = null;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The enum member name serves as the message key. Clearing the
                                // log-active value stops logging for the following readings.
                                ToolFunctions.ShowErrorMessage(Bo.DTMModule, VAR.MsgLogWriteError.ToString(), ex.Message);
                                m_ItemState.Value = 0;
                            }

                            // Davor-Werte
                            int valuebefore = GetDataItem<int>(VAR.VarLogBefore).Value;
                            // VarLogBefore is read for every reading. At 0 nothing is added, but
                            // entries already held stay in the list. With 3, the list keeps the
                            // three newest readings.
                            if (valuebefore > 0)
                            {
                                m_BeforeList.Add(new Tuple<DateTime, int, float, int>(date, distance, fv, trendsignalquality));
                                while (m_BeforeList.Count > valuebefore)
                                {
                                    m_BeforeList.RemoveAt(0);
                                }
                            }

                            // Updated for every reading while logging, written or not, so the
                            // tolerance and limit modes compare consecutive readings.
                            m_LastMeasurementValue = distance;
                        }
                        else
                        {
                            // A zero counter marks the next written record as the first of a new
                            // session.
                            m_NumCount = 0;
                        }
                    }
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Builds one log record as time|distance|velocity|quality and advances m_NumCount. Each
        /// written record, markers included, therefore consumes one count.
        /// </summary>
        private string FormatTrendData(DateTime date, int distance, float velocity, int signalquality)
        {
            StringBuilder s = new StringBuilder();

            // At uint.MaxValue the counter wraps to 1, skipping 0, which would mean a new session.
            if (m_NumCount == uint.MaxValue)
            {
                m_NumCount = 1;
            }
            else
            {
                m_NumCount++;
            }

            // CaptureTime writes only the time of day, NonCaptureTime writes the running record
            // number, and any other mode writes full date and time.
            switch (m_DateMode)
            {
                case (int)LogAddCaptureTimeMode.CaptureTime:
                    s.Append(date.ToString(@"HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    break;
                case (int)LogAddCaptureTimeMode.NonCaptureTime:
                    s.Append(m_NumCount.ToString());
                    break;
                default:
                    s.Append(date.ToString(@"yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    break;
            }
            s.Append("|");
            s.Append(distance.ToString());
            s.Append("|");
            s.Append(velocity.ToString("0.0", CultureInfo.InvariantCulture.NumberFormat));
            s.Append("|");
            s.Append(signalquality.ToString());

            return s.ToString();
        }

        private void WriteFileValue(StreamWriter writer, DateTime date, int distance, float velocity, int signalquality)
        {
            if (m_CsvMode)
            {
                // CSV mode writes the enum name and the record as two quoted fields separated by a
                // semicolon; the other mode writes name=record. Renaming VarTrendData changes this
                // file content.
                writer.WriteLine(@"""" + VAR.VarTrendData.ToString() + @""";""" + FormatTrendData(date, distance, velocity, signalquality) + @"""");
            }
            else
            {
                writer.WriteLine(VAR.VarTrendData.ToString() + @"=" + FormatTrendData(date, distance, velocity, signalquality));
            }
        }

        private void WriteFileValue(XmlDocument doc, XmlElement root, DateTime date, int distance, float velocity, int signalquality)
        {
            if (root != null)
            {
                // Appends an Item element whose name attribute is the enum name and whose text is
                // the record. With a null root nothing is appended and the record counter does not
                // advance.
                XmlElement telem = doc.CreateElement(@"Item");
                telem.SetAttribute(@"name", VAR.VarTrendData.ToString());
                telem.InnerText = FormatTrendData(date, distance, velocity, signalquality);
                root.AppendChild(telem);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        void ItemState_OfflineItemChanged(DataItem obj)
        {
            // Switching logging off drops the timer so time mode starts again. Switching it on
            // picks the format from the file extension, case-insensitively, and clears the burst
            // flag. Either way the buffered and last values are cleared. m_NumCount is not reset
            // here but by the next reading that arrives with logging off.
            Tracer.TraceIn();

            if (m_ItemState.Value == 0)
            {
                m_Timer = null;
            }
            else
            {
                m_CsvMode = Path.GetExtension(m_ItemFile.Value).ToLower() == @".csv";
                m_XmlMode = Path.GetExtension(m_ItemFile.Value).ToLower() == @".xml";
                m_Active = false;
            }

            m_LastMeasurementValue = null;
            m_BeforeList.Clear();
            m_AfterCount = 0;
            m_LastWriteValue = null;

            Tracer.TraceOut();
        }

        /// <summary>
        /// True from a burst's first triggered write until its after-records run out.
        /// </summary>
        private bool m_Active = false;
        /// <summary>
        /// Records written in this session, shown as the time column in NonCaptureTime mode; 0
        /// means none yet.
        /// </summary>
        private uint m_NumCount = 0;
        /// <summary>
        /// Date mode latched from VarLogDateMode when the session's first record is written.
        /// </summary>
        private int m_DateMode = 0;
    }
}
