/*
 * Validates one of four PDO mapping values by checking that their combined bit count fits one PDO.
 * Zero is always accepted. Otherwise, the bits of the new value and of the other mappings, taken
 * in order, must sum to at most 64. A rejected value is replaced in place by the item's current
 * value.
 */
using System;
using System.Collections;
using SELBERO.DTM.Validation;
using CWGenericBase;
using SELBERO.DTM.DataItems;
using SELBERO.PF.MWD25M.Dtm.Cmds;
using System.Xml;
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.Validation
{
	[ComVisible(false)]
	internal class ValidationRulePDOMapping : ValidationRule
	{
		private BaseBo m_Bo;
		private string m_VariableName;
		private System.Collections.Generic.List<DataItem<int>> m_ItemList = 
                new System.Collections.Generic.List<DataItem<int>>();

		public ValidationRulePDOMapping(CWBaseDTM dtm, string varname, XmlElement baseelement) : base(baseelement)
		{
			m_Bo = dtm.BOModule as BaseBo;
			m_VariableName = varname;
			// The four items are looked up once here, so they must already exist in the business
			// object when the rule is built.
			m_ItemList.Add(m_Bo.GetDataItem<int>(VAR.VarPDOMapping1));
			m_ItemList.Add(m_Bo.GetDataItem<int>(VAR.VarPDOMapping2));
			m_ItemList.Add(m_Bo.GetDataItem<int>(VAR.VarPDOMapping3));
			m_ItemList.Add(m_Bo.GetDataItem<int>(VAR.VarPDOMapping4));
		}

		protected override bool Dispose(bool disposing)
		{
            m_Bo = null;
            return true;
		}

		public override bool Validate(ref object datavalue, Hashtable addvars)
		{
            bool isvalid = false;
			int newvalue = System.Convert.ToInt32(datavalue);

			if (newvalue == 0)
			{
                isvalid = true;
			}
			else
			{
                int totalbitcount = 0;
				// The walk stops at the first other mapping with a value of 0 or less. For
				// example, a new value counting 40 bits, with mapping 1 at 32 bits, totals 72 and
				// is rejected.
				foreach (DataItem<int> item in m_ItemList)
				{
					if (item.Name == m_VariableName)
					{
						totalbitcount += CanCmdPDOMapping.GetBitCount(newvalue);
					}
					else if (item.Value > 0)
					{
                        totalbitcount += CanCmdPDOMapping.GetBitCount(item.Value);
					}
					else
					{
                        break;
					}
				}

                if (totalbitcount <= 64)
                {
                    isvalid = true;
                }
			}

			if (!isvalid)
			{
				datavalue = m_Bo.GetDataItem<int>(m_VariableName).Value;
			}

            return isvalid;
		}
	}
}
