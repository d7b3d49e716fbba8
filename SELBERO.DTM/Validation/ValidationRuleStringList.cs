/*
 * Accepts a value only when its string form exactly matches the Item attribute of one of the rule
 * element's ITEMENTRY children. An entry without an Item attribute adds an empty string, which
 * then matches an empty value.
 */
using System.Collections;
using System.Runtime.InteropServices;

using System.Xml;

namespace SELBERO.DTM.Validation
{
    [ComVisible(false)]
    internal class ValidationRuleStringList : ValidationRule
    {
        ArrayList m_List = new ArrayList();

        public ValidationRuleStringList(XmlElement baseelement) : base(baseelement)
        {
            foreach (XmlElement element in baseelement.ChildNodes)
            {
                if (element.Name == "ITEMENTRY")
                {
                    string item = "";

                    if (element.HasAttribute("Item"))
                    {
                        item = element.GetAttribute("Item");
                    }

                    m_List.Add(item);

                }
            }
        }

        protected override bool Dispose(bool disposing)
        {
            if (disposing)
            {
                m_List.Clear();
            }

            m_List = null;

            return true;
        }

		public override bool Validate(ref object datavalue, Hashtable addvars)
		{
			// Returns true if item valid

			bool valid = false;

            for (int i = 0; i < m_List.Count; i++)
			{
                // The comparison is ordinal and case-sensitive, so "ON" does not match "On"; with
                // no entries no value is valid.
                if (datavalue.ToString() == (string)m_List[i])
				{
					valid = true;
					break;
				}
			}

			return valid;
		}
	}
}
