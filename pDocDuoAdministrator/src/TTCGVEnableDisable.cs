/*
 * Switches a GemViewDisplay's Enable property on or off and reports its current value, all through
 * one instance held in m_GemViewDisplay. CreateGVObject, DisableGemView and EnableGemView each
 * create that instance on first use, while IsGemViewEnabled never creates it. Disable and enable
 * hand the property write to a new thread, so their true result means only that the instance
 * exists and the thread was started. Every failure is caught, logged at debug level only, and
 * turned into a false return.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using TopazTabletCapture;
using log4net;

namespace pDocDuoAdministrator
{
    public class TTCGVEnableDisable
    {
        /// <summary>
        /// Shared by all four methods; once created, the same instance is reused by every later
        /// call on this object.
        /// </summary>
        private GemViewDisplay m_GemViewDisplay = null;

        readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TTCGVEnableDisable()
        {
        }
        // Attempt to create a GV object in order to instantiate any changes made outside this application
        public bool CreateGVObject()
        {
            try
            {
                if (null == m_GemViewDisplay)
                {
                    // The field is assigned only after the constructor returns, so a throwing
                    // constructor leaves it null and the next call tries again.
                    m_GemViewDisplay = new GemViewDisplay();
                    var z = from pi in m_GemViewDisplay.GetType().GetProperties()
                            where pi.GetGetMethod() != null
                            select new { Property = pi.Name, Value = pi.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString() };
                }
                // Also true when the object already existed, so repeated calls construct nothing
                // new.
                return true;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CreateGVObject :: EXCEPTION =" + e.Message);
                }
                return false;
            }
        }
        // We need to disable Gem View, causes error if we do not
        public bool DisableGemView()
        {
            try
            {
                // On the first call, the object is created before Enable is set.
                if (null == m_GemViewDisplay)
                {
                    m_GemViewDisplay = new GemViewDisplay();
                    var z = from pi in m_GemViewDisplay.GetType().GetProperties()
                            where pi.GetGetMethod() != null
                            select new { Property = pi.Name, Value = pi.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString() };
                }
                {
                    // Enable is set on a separate thread. This method returns true before the
                    // change happens; exceptions thrown on that thread are logged there.
                    new Thread(() =>
                    {
                        try
                        {
                            // This may run after the outer method has already returned true; two
                            // quick calls start two threads, which can set Enable in either order.
                            m_GemViewDisplay.Enable = false;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("DisableGemView :: EXCEPTION =" + ex.Message);
                            }
                        }
                    }).Start();
                }
                return true;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("DisableGemView :: EXCEPTION =" + e.Message);
                }
                // Reached only if construction fails or the thread cannot be started; errors from
                // setting Enable never arrive here.
                return false;
            }
        }
        public bool EnableGemView()
        {
            try
            {
                if (null == m_GemViewDisplay)
                {
                    m_GemViewDisplay = new GemViewDisplay();
                    var z = from pi in m_GemViewDisplay.GetType().GetProperties()
                            where pi.GetGetMethod() != null
                            select new { Property = pi.Name, Value = pi.GetGetMethod().Invoke(m_GemViewDisplay, null).ToString() };
                }
                {
                    // Works the same way as in DisableGemView: it returns right away, and errors
                    // on the new thread are logged there.
                    new Thread(() =>
                    {
                        try
                        {
                            m_GemViewDisplay.Enable = true;
                        }
                        catch (Exception ex)
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("EnableGemView :: EXCEPTION =" + ex.Message);
                            }
                        }
                    }).Start();
                }
                return true;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("EnableGemView :: EXCEPTION =" + e.Message);
                }
                return false;
            }
        }
        public bool IsGemViewEnabled()
        {
            try
            {
                if (null == m_GemViewDisplay)
                {
                    // False here means no object has been made yet, not that the display reports
                    // disabled, so one of the other three methods must run first.
                    return false;
                }
                // Enable is read on the calling thread, so just after EnableGemView or
                // DisableGemView this can still see the value from before that thread's write.
                if (!m_GemViewDisplay.Enable)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("IsGemViewEnabled :: EXCEPTION =" + e.Message);
                }
                // A failed read is reported as disabled, so false cannot tell an error from an off
                // state.
                return false;
            }
        }
    }
}
