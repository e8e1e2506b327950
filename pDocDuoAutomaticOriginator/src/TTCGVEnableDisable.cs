/*
 * Keeps one GemViewDisplay per instance and shares it among the methods, which turn its Enable
 * property on or off and read it back. CreateGVObject, DisableGV and EnableGV each build the
 * display when the field is still null. The two setters then change Enable on a thread of their
 * own. IsGemViewEnabled reads the property on the caller's thread and never builds the display, so
 * it answers false until one of the other methods has run. It can also still show the old value
 * just after a setter returns.
 */
using System;
using TopazTabletCapture;
using log4net;
using System.Reflection;
using System.Linq;
using System.Threading;

namespace pDocDuoAutomaticOriginator
{
    /// <summary>
    /// Wraps a single GemViewDisplay that is created on first use. Every method catches its own
    /// exceptions and reports a failure as false.
    /// </summary>
    public class TTCGVEnableDisable
    {
        /// <summary>
        /// One logger per instance, named after this class. Messages are built only when debug
        /// logging is on.
        /// </summary>
        readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Null until construction succeeds. The worker-thread lambdas read this field when they
        /// run, not when they are created.
        /// </summary>
        private GemViewDisplay m_GemViewDisplay;
        
        /// <summary>
        /// If the GemViewDisplay constructor throws, the field keeps null and the method returns
        /// false, so a later call tries to construct it again.
        /// </summary>
        public bool CreateGVObject()
        {
            try
            {
                // The display object is created only once, and later calls return true without
                // touching it.
                if (m_GemViewDisplay == null)
                {
                    m_GemViewDisplay = new GemViewDisplay();
                    var properties = from p in m_GemViewDisplay.GetType().GetProperties()
                                     where p.GetGetMethod() != null
                                     select new
                                     {
                                         Name = p.Name,
                                         Value = p.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString()
                                     };
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) log.Debug("CreateGVObject :: EXCEPTION =" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns false only when building the display throws on the caller's thread. A failure
        /// while setting Enable on the worker thread still leaves the result true.
        /// </summary>
        public bool DisableGV()
        {
            try
            {
                // A first call creates the object before Enable is set.
                if (m_GemViewDisplay == null)
                {
                    m_GemViewDisplay = new GemViewDisplay();
                    var properties = from p in m_GemViewDisplay.GetType().GetProperties()
                                     where p.GetGetMethod() != null
                                     select new
                                     {
                                         Name = p.Name,
                                         Value = p.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString()
                                     };
                }
                {
                    // Enable is set on a new thread, so this returns true before the change
                    // happens; an exception thrown on that thread is logged there.
                    ThreadStart disableGV = new ThreadStart(() =>
                    {
                        try
                        {
                            m_GemViewDisplay.Enable = false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled) log.Debug("DisableGemView :: EXCEPTION =" + ex.Message);
                        }
                    });
                    // Each call starts a new thread. Nothing orders the threads of separate
                    // DisableGV and EnableGV calls, so the Enable value that lands last does not
                    // depend on which method was called last.
                    new Thread(disableGV).Start();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) log.Debug("DisableGemView :: EXCEPTION =" + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Works like DisableGV but sets Enable to true. Its result is likewise true as soon as the
        /// thread is started.
        /// </summary>
        public bool EnableGV()
        {
            try
            {
                if (m_GemViewDisplay == null)
                {
                    m_GemViewDisplay = new GemViewDisplay();
                    var properties = from p in m_GemViewDisplay.GetType().GetProperties()
                                     where p.GetGetMethod() != null
                                     select new
                                     {
                                         Name = p.Name,
                                         Value = p.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString()
                                     };
                }
                {
                    ThreadStart enableGV = new ThreadStart(() =>
                    {
                        try
                        {
                            m_GemViewDisplay.Enable = true;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled) log.Debug("EnableGemView :: EXCEPTION =" + ex.Message);
                        }
                    });
                    // A new Thread is a foreground thread by default, so the process stays alive
                    // until the Enable setter on this thread returns.
                    new Thread(enableGV).Start();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) log.Debug("EnableGemView :: EXCEPTION =" + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Reads Enable on the calling thread. If EnableGV was called just before, its worker may
        /// not have run yet, so this can still return false.
        /// </summary>
        public bool IsGemViewEnabled()
        {
            try
            {
                // Returns false when the object was never created, when Enable reads false, or
                // when reading it throws.
                if (m_GemViewDisplay == null)
                {
                    return false;
                }
                if (m_GemViewDisplay.Enable == false)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled) log.Debug("IsGemViewEnabled :: EXCEPTION =" + ex.Message);
                return false;
            }
        }
    }
}
