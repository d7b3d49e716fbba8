using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General
{
	/// <summary>
	/// High resolution timer: milliseconds since the last start.
	/// </summary>
	[ComVisible(false)]
	public class PerformanceTime
	{
		readonly Stopwatch m_Stopwatch = new Stopwatch();

		/// <summary>
		/// Starts the measurement again from 0.
		/// </summary>
		public void SetStart()
		{
			m_Stopwatch.Restart();
		}

		/// <summary>
		/// Milliseconds since SetStart.
		/// </summary>
		public double TimeElapstMS
		{
			get { return m_Stopwatch.Elapsed.TotalMilliseconds; }
		}
	}
}
