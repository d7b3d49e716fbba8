/*
 * Range check for a parameter value, configured from the RANGEENTRY children of the rule element.
 * Each entry gives fixed bounds, or bounds read from other variables through the business object.
 * Validate rebuilds the paired min and max lists, accepts a value inside any pair, and otherwise
 * clamps it through the ref argument to the overall maximum or minimum. GetMessage and MinValue
 * read the lists and minimum left by the last Validate call. A RangeValidVariable attribute pair
 * can switch the whole check off.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using System.Xml;

using CWBaseDefinitions;
using CWGenericBase;

using SELBERO.DTM.General;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.DTM.Validation
{
    [ComVisible(false)]
    internal class ValidationRuleRange : ValidationRule
    {
        /// <summary>
        /// Parallel lists of boxed doubles; entry i of each forms one accepted interval.
        /// </summary>
        System.Collections.ArrayList m_MinList = new System.Collections.ArrayList();
        System.Collections.ArrayList m_MaxList = new System.Collections.ArrayList();
        /// <summary>
        /// Used as the lower bound when none is given, and as the start of the running minimum.
        /// </summary>
        const int CMAXVALUE = 10000000;

        System.Collections.Generic.List<ValidationRuleRangeValue> m_RangeValueList;

        double m_MinValue = CMAXVALUE;
        double m_MaxValue;
        /// <summary>
        /// m_Format only shapes the message text; m_ResultFormat stays empty unless a Format
        /// attribute is present, and only then are bounds and accepted values rounded through it.
        /// </summary>
        string m_Format = "0.0##";
        string m_ResultFormat = "";
        double m_Factor = 1.0;

        /// <summary>
        /// When set, the range applies only while this item's value, as a string, equals
        /// m_RangeValidVariableValue; both attributes are needed to set it.
        /// </summary>
        DataItem m_RangeValidItem;
        string m_RangeValidVariableValue = "";

        readonly BaseBo m_Bo;
        readonly string m_ParameterName = "";

        public ValidationRuleRange(CWBaseDTM dtm, ValidationParameter parameter, XmlElement baseelement)
            : base(baseelement)
        {
            m_Bo = (BaseBo)dtm.BOModule;
            m_ParameterName = parameter.Name;

            if (baseelement.HasAttribute("Format"))
            {
                m_Format = baseelement.GetAttribute("Format");
                m_ResultFormat = m_Format;
            }

            if (baseelement.HasAttribute("ScaleFactor"))
            {
                m_Factor = ToolFunctions.ToUltraFloat(baseelement.GetAttribute("ScaleFactor"));
            }

            if (baseelement.HasAttribute("RangeValidVariable") && baseelement.HasAttribute("RangeValidVariableValue"))
            {
                m_RangeValidItem = m_Bo.GetDataItem(baseelement.GetAttribute("RangeValidVariable"));
                m_RangeValidVariableValue = baseelement.GetAttribute("RangeValidVariableValue");
            }

            m_RangeValueList = new System.Collections.Generic.List<ValidationRuleRangeValue>();

            foreach (XmlElement element in baseelement.ChildNodes)
            {
                if (element.Name == "RANGEENTRY")
                {
                    // Absent attributes leave min and max null and the variable names empty;
                    // MinOffset defaults to 0.
                    double? min = null;
                    double? max = null;
                    string vmin = "";
                    string vmax = "";
                    double minOffset = 0.0;

                    if (element.HasAttribute("Min"))
                    {
                        min = ToolFunctions.ToUltraDouble(element.GetAttribute("Min"));
                    }

                    if (element.HasAttribute("MinOffset"))
                    {
                        minOffset = ToolFunctions.ToUltraDouble(element.GetAttribute("MinOffset"));
                    }

                    if (element.HasAttribute("Max"))
                    {
                        max = ToolFunctions.ToUltraDouble(element.GetAttribute("Max"));
                    }

                    if (element.HasAttribute("MinVariable"))
                    {
                        vmin = element.GetAttribute("MinVariable");
                    }

                    if (element.HasAttribute("MaxVariable"))
                    {
                        vmax = element.GetAttribute("MaxVariable");
                    }

                    // An entry with no bound and no bound variable is ignored, so a rule without
                    // usable entries accepts every value.
                    if (min.HasValue || max.HasValue || !string.IsNullOrEmpty(vmin) || !string.IsNullOrEmpty(vmax))
                    {
                        m_RangeValueList.Add(new ValidationRuleRangeValue(min, vmin, max, vmax, minOffset));
                    }
                }
            }
        }

        protected override bool Dispose(bool disposing)
        {
            if (disposing)
            {
                m_MinList.Clear();
                m_MaxList.Clear();
            }

            m_MinList = null;
            m_MaxList = null;

            return true;
        }

        public override bool Validate(ref object datavalue, Hashtable addvars)
        {
            bool valid = false;

            // When the gating item's value differs, the result is true and datavalue is returned
            // unchanged, without rounding or clamping.
            if ((m_RangeValidItem != null) && (m_RangeValidItem.ValueObject.ToString() != m_RangeValidVariableValue))
            {
                valid = true; // dont check range if RangeValidVariable and Value is unequal
            }
            else
            {
                // While the entry list exists the interval lists are rebuilt on every call, since
                // bounds read from variables can change between calls.
                if ((m_RangeValueList != null) && (m_RangeValueList.Count > 0))
                {
                    bool changedlist = false;
                    m_MinValue = CMAXVALUE;
                    m_MaxValue = 0.0;
                    m_MinList.Clear();
                    m_MaxList.Clear();

                    foreach (ValidationRuleRangeValue rangeValue in m_RangeValueList)
                    {
                        var minbounds = new System.Collections.Generic.List<double>();
                        var maxbounds = new System.Collections.Generic.List<double>();

                        if (string.IsNullOrEmpty(rangeValue.VarMin) == false)
                        {
                            // A bound variable can yield several values, each becoming its own
                            // lower bound, scaled by ScaleFactor and shifted by MinOffset; a value
                            // of 2 with factor 1000 and offset 5 gives 2005.
                            System.Collections.Generic.List<object> varvalues = m_Bo.GetValidationValue(m_ParameterName, rangeValue.VarMin);

                            foreach (object varvalue in varvalues)
                            {
                                minbounds.Add((Convert.ToDouble(varvalue) * m_Factor) + rangeValue.MinOffset);
                            }

                            changedlist = true;
                        }
                        else if (rangeValue.Min.HasValue)
                        {
                            // A fixed Min gets the offset but no scaling.
                            minbounds.Add(rangeValue.Min.Value + rangeValue.MinOffset);
                        }

                        if (string.IsNullOrEmpty(rangeValue.VarMax) == false)
                        {
                            System.Collections.Generic.List<object> varvalues = m_Bo.GetValidationValue(m_ParameterName, rangeValue.VarMax);

                            foreach (object varvalue in varvalues)
                            {
                                // Upper bounds from variables are scaled but not offset, and a
                                // fixed Max is used as written.
                                maxbounds.Add(Convert.ToDouble(varvalue) * m_Factor);
                            }
                            
                            changedlist = true;
                        }
                        else if (rangeValue.Max.HasValue)
                        {
                            maxbounds.Add(rangeValue.Max.Value);
                        }

                        // Bounds are paired by index; a missing lower bound is CMAXVALUE and a
                        // missing upper bound is 0.
                        for (int i = 0; i < Math.Max(minbounds.Count, maxbounds.Count); i++)
                        {
                            double min = CMAXVALUE;
                            double max = 0.0;

                            if (i < minbounds.Count)
                            {
                                min = minbounds[i];
                            }

                            if (i < maxbounds.Count)
                            {
                                max = maxbounds[i];
                            }

                            // With only a max of 5 the pair becomes [5, 5]; with only a min of 3
                            // the max is 0 and the pair becomes [0, 0].
                            if (min > max)
                            {
                                min = max; // failback if swapped or null
                            }

                            if (string.IsNullOrEmpty(m_ResultFormat) == false)
                            {
                                // Round-trips each bound through the result format, so 1.23456
                                // with 0.0## becomes 1.235 and comparisons use the precision of
                                // the stored value.
                                min = Convert.ToDouble(min.ToString(m_ResultFormat));
                                max = Convert.ToDouble(max.ToString(m_ResultFormat));
                            }

                            if (m_MinValue > min)
                            {
                                m_MinValue = min;
                            }

                            if (m_MaxValue < max)
                            {
                                m_MaxValue = max;
                            }

                            m_MinList.Add(min);
                            m_MaxList.Add(max);
                        }
                    }

                    // With only fixed bounds the result cannot change, so later calls skip the
                    // rebuild and reuse the min and max lists built here.
                    if (changedlist == false)
                    {
                        m_RangeValueList = null; // no range variables at all
                    }
                }

                double number = ToolFunctions.ToDouble(datavalue);

                // The integer 0 survives only for rejected values; an accepted value is replaced
                // below by its formatted string when a result format is set.
                if (number == 0.0)
                {
                    datavalue = 0; // remove any problems with the sign or exponent of double value 0
                }

                // Without any interval every value is valid.
                if (m_MaxList.Count > 0)
                {
                    for (int i = 0; i < m_MaxList.Count; i++)
                    {
                        double min = (double)m_MinList[i];
                        double max = (double)m_MaxList[i];

                        if ((number >= min) && (number <= max))
                        {
                            valid = true;
                            break;
                        }
                    }
                }
                else
                {
                    valid = true;
                }

                if (valid == false)
                {
                    // With intervals [0, 10] and [20, 30], an input of 15 becomes 0 because it is
                    // not above the overall max of 30, while 40 becomes 30.
                    if (number > m_MaxValue)
                    {
                        datavalue = m_MaxValue; // set value to max if above max
                    }
                    else
                    {
                        datavalue = m_MinValue; // otherwise set value to min
                    }
                }
                else if (string.IsNullOrEmpty(m_ResultFormat) == false)
                {
                    // Accepted values are written back as a string in the result format.
                    datavalue = number.ToString(m_ResultFormat);
                }
            }

            return valid;
        }

        public override string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
        {
            string message = "";

            if (MessageId != "")
            {
                double min = 0.0;
                double max = 0.0;

                // The message shows only the first interval, or 0 to 0 when there is none; bounds
                // are formatted with m_Format, so 0.0## turns 2 into 2.0.
                if (m_MaxList.Count > 0)
                {
                    min = (double)m_MinList[0];
                    max = (double)m_MaxList[0];
                }

                // The label arguments are joined with '|': old value, variable label, min, max.
                message = ToolFunctions.GetLabel(dtm.Resource, "GLOBAL", MessageId, MessageId,
                    oldvalue.ToString() + "|" + GetVariableLabel(dtm, parameter) + "|" + min.ToString(m_Format) + "|" + max.ToString(m_Format), false);
            }

            return message;
        }

        /// <summary>
        /// Smallest lower bound from the last Validate that built intervals, or CMAXVALUE if none
        /// has been built yet.
        /// </summary>
        public double MinValue
        {
            get { return m_MinValue; }
        }
    }
}
