using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Validation
{
	/// <summary>
	/// A rule a new value of a variable must meet, read from one element of the validation file.
	/// </summary>
	[ComVisible(false)]
	public abstract class ValidationRule : DisposableBaseClass
	{
		protected ValidationRule(XmlElement baseelement)
		{
			MessageId = baseelement.GetAttribute("MessageId");
		}

		/// <summary>Label id of the message for a refused value; "" for none.</summary>
		public string MessageId { get; private set; }

		/// <summary>True when the value is valid; a rule may change the value (clamp, format, restore).</summary>
		public abstract bool Validate(ref object datavalue, Hashtable addvars);

		/// <summary>The message for a refused value: {0} the value, {1} the variable's label.</summary>
		public virtual string GetMessage(CWBaseDTM dtm, ValidationParameter parameter, object oldvalue, object newvalue)
		{
			return MessageId == "" ? "" : ToolFunctions.GetLabel(dtm.Resource, "GLOBAL", MessageId, MessageId,
				oldvalue + "|" + GetVariableLabel(dtm, parameter), false);
		}

		protected string GetVariableLabel(CWBaseDTM dtm, ValidationParameter parameter)
		{
			return dtm.Resource.GetResourceLabel(parameter.Name);
		}
	}

	/// <summary>
	/// A variable of the validation file with its rules.
	/// </summary>
	[ComVisible(false)]
	public class ValidationParameter
	{
		public ValidationParameter(string name)
		{
			Name = name;
			Rules = new List<ValidationRule>();
		}

		public string Name { get; private set; }
		public IList<ValidationRule> Rules { get; private set; }
	}

	/// <summary>
	/// One interval of a range rule: fixed limits or the names of variables that give them.
	/// </summary>
	[ComVisible(false)]
	public class ValidationRuleRangeValue
	{
		public ValidationRuleRangeValue(double? min, string varmin, double? max, string varmax, double minoffset)
		{
			Min = min;
			VarMin = varmin;
			Max = max;
			VarMax = varmax;
			MinOffset = minoffset;
		}

		public double? Min { get; private set; }
		public string VarMin { get; private set; }
		public double? Max { get; private set; }
		public string VarMax { get; private set; }
		public double MinOffset { get; private set; }
	}
}
