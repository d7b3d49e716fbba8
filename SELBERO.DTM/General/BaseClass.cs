/*
 * Abstract base that keeps the tracer passed at construction and hands it to subclasses through
 * the protected Tracer property.
 */
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.General
{
	[ComVisible(false)]
    public abstract class BaseClass : DisposableBaseClass
    {
        CWTracer m_Tracer;

        public BaseClass(CWTracer tracer)
        {
            m_Tracer = tracer;
        }

        protected CWTracer Tracer
        {
            get { return m_Tracer; } 
        }
    }
}
