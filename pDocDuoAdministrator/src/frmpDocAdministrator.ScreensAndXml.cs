/*
 * Sizes the administrator form for the screen's DPI and decides whether a tablet display name and
 * resolution match a known layout. It also detects running originator processes and writes
 * settings back to the configuration and string-table XML files. ResizeForm scales the whole form
 * from the primary screen's working area, walks the control tree through ResizeControlStore, and
 * ends with ColumnHeaderResizeLV, which sets the list view column widths. The sizing code and
 * isGemView branch on the shared _screenDPIX field, and the XML methods overwrite the files at
 * _configurationFilePath and _StringTableFilePath in place. Most methods catch exceptions and log
 * them only when debug logging is on, so their failures do not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing;
using System.Linq;
using log4net;
using System.Reflection;
using pDocDuoConfigurationData;

namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {
        /// <summary>
        /// One logger is shared by every instance of the form and is named after the declaring type
        /// found through reflection; the messages below are written only when debug level is
        /// enabled.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region MONITORENUMPROC
            //---------------------------------------------------------------------------------
            // Structure: 
            // left: left coordinates
            // top: top coordinates
            // right: right coordinates
            // bottom: bottom coordinates
            //---------------------------------------------------------------------------------
            private struct Rect
            {
                /// <summary>
                /// The field order left, top, right, bottom mirrors the Win32 RECT layout that the
                /// ref Rect parameter of MonitorEnumProc maps onto; a struct is laid out
                /// sequentially by default, so reordering these fields would change which
                /// coordinate lands in which field.
                /// </summary>
                public int left, top, right, bottom;
            }

            //---------------------------------------------------------------------------------
            // Declaration: MonitorEnumProc
            // hDesktop: Handle to monitor
            // hdc: Unused always null
            // pRect: Structure to a Rect contains coordinates (left, top, right, bottom) or null 
            // dwData: Application defined data provided in EnumDisplayMonitors. Pass as follows: IntPtr.zero
            // Return Value: True to continue enumeration; false to stop enumeration.
            //--------------------------------------------------------------------------------- 
            private delegate bool MonitorEnumProc(IntPtr hDesktop, IntPtr hdc, ref Rect pRect, int dwData);
        #endregion

        #region Private Custom Methods
        /// <summary>
        /// Decides from the second space-separated word of the display name (10, 16 or 7) and from
        /// the resolution whether the screen matches that tablet size at the current DPI. Width and
        /// height are first sorted into a long and a short side, so portrait and landscape give the
        /// same answer. At 96 and 192 DPI only the exact base resolution matches. At 120, 144 and
        /// 168 DPI each side may range from the base up to the base times 1.25, 1.5 or 1.75. Any
        /// other word or DPI returns false.
        /// </summary>
        private bool isGemView(string _tabletDisplayName, int ScreenWidth, int ScreenHeight)
        {
            // Stays false unless a branch below matches, and the catch forces it to false.
            bool _isGemView = false;
            try
            {
                int _MaxValue;
                int _MinValue = 0;
                // Example: an 800 x 1280 portrait screen gives _MaxValue 1280 and _MinValue 800,
                // the same as a 1280 x 800 landscape screen; a square screen takes the else
                // branch, with both sides equal.
                if (ScreenWidth > ScreenHeight)
                {
                    _MaxValue = ScreenWidth;
                    _MinValue = ScreenHeight;
                }
                else
                {
                    _MaxValue = ScreenHeight;
                    _MinValue = ScreenWidth;
                }
                // A null name throws here, and a name with no space leaves displayP with a single
                // element, so the next line throws; in both cases the catch returns false.
                string[] displayP = _tabletDisplayName.Split(' ');
                string TabletP = displayP[1];

                // Only the exact strings 10, 16 and 7 are recognised, using an ordinal,
                // case-sensitive compare, so a word such as 10.1 falls through to false.
                if (TabletP == "10")
                {
                    if (_screenDPIX == 96)
                    {
                        if (_MaxValue == 1280 && _MinValue == 800) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        // The upper bounds are the 1280 x 800 base scaled by 1.25, which gives
                        // 1600 and 1000. Example: 1440 x 900 at 120 DPI is inside both ranges and
                        // returns true.
                        if ((_MaxValue >= 1280 && _MaxValue <= 1600) && (_MinValue >= 800 && _MinValue <= 1000))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        // The bounds are the base scaled by 1.5, which gives 1920 and 1200.
                        if ((_MaxValue >= 1280 && _MaxValue <= 1920) && (_MinValue >= 800 && _MinValue <= 1200))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {

                        // The bounds are the base scaled by 1.75, which gives 2240 and 1400.
                        if ((_MaxValue >= 1280 && _MaxValue <= 2240) && (_MinValue >= 800 && _MinValue <= 1400))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        // At 192 DPI only the unscaled 1280 x 800 matches, so a larger resolution
                        // such as 2560 x 1600 returns false.
                        if (_MaxValue == 1280 && _MinValue == 800) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }
                }
                else if (TabletP == "16")
                {
                    if (_screenDPIX == 96)
                    {
                        if (_MaxValue == 1366 && _MinValue == 768) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        // Upper bounds are 1366 × 1.25 ≈ 1708 and 768 × 1.25 = 960. The 768 short
                        // side is matched exactly at 96 DPI.
                        if ((_MaxValue >= 1366 && _MaxValue <= 1708) && (_MinValue >= 768 && _MinValue <= 960))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        // The bounds are 1366 x 1.5 = 2049 and 768 x 1.5 = 1152.
                        if ((_MaxValue >= 1366 && _MaxValue <= 2049) && (_MinValue >= 768 && _MinValue <= 1152))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {

                        // The bounds are 1366 x 1.75 ≈ 2391 and 768 x 1.75 = 1344.
                        if ((_MaxValue >= 1366 && _MaxValue <= 2391) && (_MinValue >= 768 && _MinValue <= 1344))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        if (_MaxValue == 1366 && _MinValue == 768) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }

                }
                else if (TabletP == "7")
                {
                    if (_screenDPIX == 96)
                    {
                        if (_MaxValue == 1024 && _MinValue == 600) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 120)
                    {
                        // The 1024 x 600 base scaled by 1.25 gives the 1280 and 750 upper bounds;
                        // scaling by 1.5 and 1.75 gives the bounds in the next two branches.
                        if ((_MaxValue >= 1024 && _MaxValue <= 1280) && (_MinValue >= 600 && _MinValue <= 750))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 144)
                    {
                        if ((_MaxValue >= 1024 && _MaxValue <= 1536) && (_MinValue >= 600 && _MinValue <= 900))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 168)
                    {
                        if ((_MaxValue >= 1024 && _MaxValue <= 1792) && (_MinValue >= 600 && _MinValue <= 1050))
                        {
                            _isGemView = true;
                        }
                    }
                    else if (_screenDPIX == 192)
                    {
                        if (_MaxValue == 1024 && _MinValue == 600) //to check weather it is gemview for this resolution.                           
                        {
                            _isGemView = true;
                        }
                    }
                }

            }
            catch
            {
                // Any exception raised while parsing the name ends the check as not matching.
                _isGemView = false;
            }
            return _isGemView;
        }
        /// <summary>
        /// Determines if heavy apps are running or not,(both manual and automatic)
        /// </summary>
        /// <returns>true - heavyapp is running otherwise false..</returns>
        private bool CheckForOriginatorRunning()
        {
            try
            {
                // Returns true as soon as at least one process with either name exists; the names
                // are given without the .exe extension, as GetProcessesByName expects. If listing
                // the processes throws, the method reports false.
                if (System.Diagnostics.Process.GetProcessesByName("pDocDuoManualOriginator").Length > 0)
                    return true;
                else if (System.Diagnostics.Process.GetProcessesByName("pDocDuoAutomaticOriginator").Length > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("CheckForOriginatorRunning :: Exception :: " + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Scales the whole form so that it fills a DPI-dependent share of the primary screen's
        /// working area. Starting from the working area, it subtracts margins chosen by DPI and by
        /// whether the primary screen is 1680 pixels wide. It divides the result by the current
        /// form size to get separate x and y ratios and applies them with Scale. It then rebuilds
        /// fonts through ResizeControlStore and resizes the list view columns. At 96 DPI no margin
        /// is taken, so the form is stretched to the full working area.
        /// </summary>
        private void ResizeForm()
        {
            // Width and height start from the working area, which excludes the taskbar, and not
            // from the full screen bounds that the 1680 check uses.
            float totalHeight = Screen.PrimaryScreen.WorkingArea.Height;
            float totalWidth = Screen.PrimaryScreen.WorkingArea.Width;
            try
            {
                var systemScreens = Screen.AllScreens; //all monitors
                int _screenWidth = Screen.PrimaryScreen.Bounds.Width;
                // Example: at 120 DPI on a primary screen 1920 pixels wide with a 1920 x 1040
                // working area, the target becomes 770 x 870, so a 700 x 580 form gets ratios of
                // 1.1 and 1.5.
                if (_screenDPIX == 120)
                {
                    if (_screenWidth == 1680)
                    {
                        totalHeight -= 170;
                        totalWidth -= 900;
                    }
                    else
                    {
                        totalHeight -= 170;
                        totalWidth -= 1150;
                    }


                }
                else if (_screenDPIX == 144)
                {
                    if (_screenWidth == 1680)
                    {
                        totalHeight -= 100;
                        totalWidth -= 725;
                    }
                    else
                    {
                        totalHeight -= 100;
                        totalWidth -= 985;
                    }

                }
                else if (_screenDPIX == 168)
                {
                    if (_screenWidth == 1680)
                    {
                        totalWidth -= 560;
                    }
                    else
                    {
                        totalHeight -= 40;
                        totalWidth -= 800;
                    }

                }
                else if (_screenDPIX == 192)
                {

                    // At 192 DPI the height is not reduced, and the form font shrinks to 7 or 7.25
                    // in its existing unit before scaling.
                    if (_screenWidth == 1680)
                    {
                        totalWidth -= 600;
                        this.Font = new Font(this.Font.FontFamily, 7f, this.Font.Style, this.Font.Unit, ((byte)(0)));
                    }
                    else
                    {
                        totalWidth -= 750;
                        this.Font = new Font(this.Font.FontFamily, 7.25f, this.Font.Style, this.Font.Unit, ((byte)(0)));
                    }
                }
                else if (_screenDPIX > 192)
                {
                    // Above 192 DPI the height is set to the full working area height, the width
                    // loses 200, and the form font drops to 6.
                    totalHeight = Screen.PrimaryScreen.WorkingArea.Height;
                    totalWidth -= 200;
                    this.Font = new Font(this.Font.FontFamily, 6f, this.Font.Style, this.Font.Unit, ((byte)(0)));
                }
                // The ratios come from the form's current size, so a second call finds the form
                // already at the target size, computes ratios close to 1 and changes little.
                var xRatio = (float)(totalWidth) / this.Width;
                var yRatio = (float)(totalHeight) / this.Height;

                // Turning off automatic scaling before Scale keeps WinForms from applying its own
                // DPI scaling on top of the computed ratios.
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                SizeF scale = new SizeF(xRatio, yRatio);
                // Scale multiplies the size of the form and the bounds of its child controls by
                // the x and y ratios.
                this.Scale(scale);

                // Containers are passed to ResizeControlStore, which recurses through them; leaf
                // controls have their font rebuilt here with the same family, size, style and
                // unit, and character set 0.
                foreach (Control activeForm in this.Controls)
                {
                    if (activeForm.HasChildren)
                    {
                        ResizeControlStore(activeForm);
                    }
                    else
                    {
                        activeForm.Font = new Font(activeForm.Font.FontFamily, activeForm.Font.Size, activeForm.Font.Style, activeForm.Font.Unit, ((byte)(0)));
                    }

                }    
                // The columns are resized last, once the form and its fonts are in their final
                // state.
                ColumnHeaderResizeLV();
                // The form's own font is rebuilt the same way at the end, with character set 0.
                this.Font = new Font(this.Font.FontFamily, this.Font.Size, this.Font.Style, this.Font.Unit, ((byte)(0)));
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeForm :: EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets each list view column to the larger of its content width and its header width
        /// adjusted by a DPI-dependent amount. Header widths are measured first and kept by column
        /// index, then the columns are auto-sized to their content and compared against them. The
        /// first column gains the amount and every other column loses it, so the first column grows
        /// at high DPI while the rest may shrink to their content.
        /// </summary>
        private void ColumnHeaderResizeLV()
        {
            try
            {
                // BeginUpdate stops the list view from repainting during both auto-size passes,
                // until EndUpdate below.
                lstFielddefPairs.BeginUpdate();
                Dictionary<int, int> originalWidths = new Dictionary<int, int>();
                // Auto-sizing to the header text first gives the width each column needs for its
                // title.
                lstFielddefPairs.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                foreach (ColumnHeader columnHeader in lstFielddefPairs.Columns)
                {
                    originalWidths.Add(columnHeader.Index, columnHeader.Width);
                }
                // This second pass overwrites the widths with what the item text needs, while the
                // recorded header widths stay available for the comparison below.
                lstFielddefPairs.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                int _OriginalWidth;
                foreach (ColumnHeader columnHeader in lstFielddefPairs.Columns)
                {
                    if (originalWidths.TryGetValue(columnHeader.Index, out _OriginalWidth))
                    {
                        // Example at 144 DPI: a first column with header width 80 and content
                        // width 150 becomes Math.Max(200, 150) = 200, and a second column with
                        // header width 100 and content width 60 becomes Math.Max(-20, 60) = 60.
                        if (columnHeader.Index == 0)
                        {
                            if (_screenDPIX == 120)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth + 90, columnHeader.Width);
                            }
                            else if (_screenDPIX == 144)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth + 120, columnHeader.Width);
                            }
                            else if (_screenDPIX == 168)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth + 150, columnHeader.Width);
                            }
                            else if (_screenDPIX == 192)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth + 120, columnHeader.Width);
                            }
                            else
                            {
                                // 96 DPI, and any DPI without its own branch, use an amount of 30.
                                columnHeader.Width = Math.Max(_OriginalWidth + 30, columnHeader.Width);
                            }
                        }
                        else
                        {
                            if (_screenDPIX == 120)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth - 90, columnHeader.Width);
                            }
                            else if (_screenDPIX == 144)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth - 120, columnHeader.Width);
                            }
                            else if (_screenDPIX == 168)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth - 150, columnHeader.Width);
                            }
                            else if (_screenDPIX == 192)
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth - 120, columnHeader.Width);
                            }
                            else
                            {
                                columnHeader.Width = Math.Max(_OriginalWidth - 30, columnHeader.Width);
                            }
                        }

                    }
                    else
                    {
                        // A column whose index was not recorded gets a width of at least 50.
                        columnHeader.Width = Math.Max(50, columnHeader.Width);
                    }
                }
                lstFielddefPairs.EndUpdate();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ColumnHeaderResizeLV :: EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Walks a control tree depth first and rebuilds every control's font with its own family,
        /// size, style and unit, but character set 0. Children are handled before their container's
        /// own font is rebuilt. An exception is caught by the call handling that container, so the
        /// rest of that container is skipped while the calling level continues with its next
        /// control.
        /// </summary>
        private void ResizeControlStore(Control objCtl)
        {
            try
            {
                if (objCtl.HasChildren)
                {
                    foreach (Control Ctl in objCtl.Controls)
                    {
                        if (Ctl.HasChildren)
                        {
                            ResizeControlStore(Ctl);
                        }
                        else
                        {
                            Ctl.Font = new Font(Ctl.Font.FontFamily, Ctl.Font.Size, Ctl.Font.Style, Ctl.Font.Unit, ((byte)(0)));
                        }
                    }
                    objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size, objCtl.Font.Style, objCtl.Font.Unit, ((byte)(0)));
                }
                else
                {
                    objCtl.Font = new Font(objCtl.Font.FontFamily, objCtl.Font.Size, objCtl.Font.Style, objCtl.Font.Unit, ((byte)(0)));
                }

            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ResizeControlStore :: EXCEPTION =" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes ElementName with elementvalue as its text content at the writer's current
        /// position; the writer must be at a point where an element is allowed, and WriteString
        /// escapes characters such as &lt; and &amp;.
        /// </summary>
        private void CreateNode(string ElementName, string elementvalue, XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            writer.WriteString(elementvalue);
            writer.WriteEndElement();
        }
        #endregion

        #region PUBLIC_AND_PRIVATE_METHODS
        /// <summary>
        /// Loads the configuration file, overwrites the text of elements whose names match keys in
        /// ConfigValues, adds settings the file lacks, and saves it back to the same path. The
        /// first pass looks two levels below the root, and three levels for the EnableMEF,
        /// TextComments, PencilMarkups and ScrollBar groups. The second pass checks a fixed list of
        /// sections and appends any missing setting with its value from ConfigValues. Any exception
        /// before Save is logged, and the file on disk is left unchanged.
        /// </summary>
        public void UpdateConfigurationDataXml(Dictionary<string, object> ConfigValues)
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR:: Updating Information to xml File");
                }
                XmlDocument xDoc = new XmlDocument();
                // Load throws if the file is missing or is not well-formed XML; the catch then
                // logs the error and nothing is written.
                xDoc.Load(_configurationFilePath);
                if (log.IsDebugEnabled)
                {
                    log.Debug("UpdateConfigurationDataXml :: Configuration Data Xml file path =" + _configurationFilePath);
                }
                XmlElement root = xDoc.DocumentElement;
				// With no document element, nothing is updated and Save is never called.
				if (root != null)
                {
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        foreach (XmlNode InnerNode in node.ChildNodes)
                        {
                            // Keys are compared by exact, case-sensitive element name, and because
                            // dictionary keys are unique at most one entry matches. Example: a key
                            // InkColor updates the InkColor element at this depth in whichever
                            // section holds it.
                            var newitem = ConfigValues.Where(i => i.Key == InnerNode.Name).ToList();
                            if (newitem.Count > 0)
                            {
                                // Convert.ToString turns a null value into an empty string, so the
                                // element is emptied instead of an exception being thrown.
                                InnerNode.InnerText = Convert.ToString(newitem[0].Value);
                            }
                            // Elements in these four groups hold their settings one level deeper,
                            // so their children are matched against ConfigValues in the same way.
                            if (InnerNode.Name == "EnableMEF")
                            {
                                foreach (XmlNode InnerNode2 in InnerNode.ChildNodes)
                                {
                                    var newitem1 = ConfigValues.Where(i => i.Key == InnerNode2.Name).ToList();
                                    if (newitem1.Count > 0)
                                    {
                                        InnerNode2.InnerText = Convert.ToString(newitem1[0].Value);
                                    }
                                }
                            }
                            if (InnerNode.Name == "TextComments")
                            {
                                foreach (XmlNode InnerNode1 in InnerNode.ChildNodes)
                                {
                                    var newitem2 = ConfigValues.Where(i => i.Key == InnerNode1.Name).ToList();
                                    if (newitem2.Count > 0)
                                    {
                                        InnerNode1.InnerText = Convert.ToString(newitem2[0].Value);
                                    }
                                }

                            }
                            if (InnerNode.Name == "PencilMarkups")
                            {
                                foreach (XmlNode InnerNode1 in InnerNode.ChildNodes)
                                {
                                    var newitem3 = ConfigValues.Where(i => i.Key == InnerNode1.Name).ToList();
                                    if (newitem3.Count > 0)
                                    {
                                        InnerNode1.InnerText = Convert.ToString(newitem3[0].Value);
                                    }
                                }
                            }
                            if (InnerNode.Name == "ScrollBar")
                            {
                                foreach (XmlNode InnerNode1 in InnerNode.ChildNodes)
                                {
                                    var newitem4 = ConfigValues.Where(i => i.Key == InnerNode1.Name).ToList();
                                    if (newitem4.Count > 0)
                                    {
                                        InnerNode1.InnerText = Convert.ToString(newitem4[0].Value);
                                    }
                                }

                            }
                        }
                    }
                    // In the second pass, settings that are absent from the file are appended with
                    // values from ConfigValues. The dictionary indexer throws KeyNotFoundException
                    // when a key is absent, and a null value throws on ToString, so each key must
                    // be present whenever its element is missing; otherwise the catch skips the
                    // save.
                    XmlElement node1 = (XmlElement)root.SelectSingleNode("Operator");
                    if (node1 != null)
                    {
                        XmlElement node2 = (XmlElement)node1.SelectSingleNode("PrinterStatus");
                        if (node2 == null)
                        {
                            XmlElement child = xDoc.CreateElement("PrinterStatus");
                            child.InnerText = ConfigValues["PrinterStatus"].ToString();
                            node1.AppendChild(child);
                        }
                        XmlElement node3 = (XmlElement)node1.SelectSingleNode("CancelledDocument");
                        if (node3 == null)
                        {
                            XmlElement child = xDoc.CreateElement("CancelledDocument");
                            child.InnerText = ConfigValues["CancelledDocument"].ToString();
                            node1.AppendChild(child);
                        }
                        XmlElement node4 = (XmlElement)node1.SelectSingleNode("NumCopiesToPrint");
                        if (node4 == null)
                        {
                            XmlElement child = xDoc.CreateElement("NumCopiesToPrint");
                            child.InnerText = ConfigValues["NumCopiesToPrint"].ToString();
                            node1.AppendChild(child);
                        }


                    }
                    XmlElement node5 = (XmlElement)root.SelectSingleNode("Signer");
                    if (node5 != null)
                    {
                        XmlElement node6 = (XmlElement)node5.SelectSingleNode("AutomaticallyConfirmSigner");
                        if (node6 == null)
                        {
                            XmlElement child = xDoc.CreateElement("AutomaticallyConfirmSigner");
                            child.InnerText = ConfigValues["AutomaticallyConfirmSigner"].ToString();
                            node5.AppendChild(child);
                        }
                        XmlElement node7 = (XmlElement)node5.SelectSingleNode("SignatureFieldPresentation");
                        if (node7 == null)
                        {
                            XmlElement child = xDoc.CreateElement("SignatureFieldPresentation");
                            child.InnerText = ConfigValues["SignatureFieldPresentation"].ToString();
                            node5.AppendChild(child);
                        }
                        XmlElement node8 = (XmlElement)node5.SelectSingleNode("SignPosition");
                        if (node8 == null)
                        {
                            XmlElement child = xDoc.CreateElement("SignPosition");
                            child.InnerText = ConfigValues["SignPosition"].ToString();
                            node5.AppendChild(child);
                        }
                        XmlElement node9 = (XmlElement)node5.SelectSingleNode("FontSize");
                        if (node9 == null)
                        {
                            XmlElement child = xDoc.CreateElement("FontSize");
                            child.InnerText = ConfigValues["FontSize"].ToString();
                            node5.AppendChild(child);
                        }
                        XmlElement node10 = (XmlElement)node5.SelectSingleNode("InkColor");
                        if (node10 == null)
                        {
                            XmlElement child = xDoc.CreateElement("InkColor");
                            child.InnerText = ConfigValues["InkColor"].ToString();
                            node5.AppendChild(child);
                        }
                        XmlElement node11 = (XmlElement)node5.SelectSingleNode("InkThickness");
                        if (node11 == null)
                        {
                            XmlElement child = xDoc.CreateElement("InkThickness");
                            child.InnerText = ConfigValues["InkThickness"].ToString();
                            node5.AppendChild(child);
                        }

                        // PencilMarkups and ScrollBar are nested groups under Signer, so their
                        // settings are added one level deeper; if a group itself is absent,
                        // nothing is created for it.
                        XmlElement node12 = (XmlElement)node5.SelectSingleNode("PencilMarkups");
                        if (node12 != null)
                        {
                            XmlElement node13 = (XmlElement)node12.SelectSingleNode("LineColor");
                            if (node13 == null)
                            {
                                XmlElement child = xDoc.CreateElement("LineColor");
                                child.InnerText = ConfigValues["LineColor"].ToString();
                                node12.AppendChild(child);
                            }
                            XmlElement node14 = (XmlElement)node12.SelectSingleNode("LineWidth");
                            if (node14 == null)
                            {
                                XmlElement child = xDoc.CreateElement("LineWidth");
                                child.InnerText = ConfigValues["LineWidth"].ToString();
                                node12.AppendChild(child);
                            }
                        }

                        XmlElement node15 = (XmlElement)node5.SelectSingleNode("ScrollBar");
                        if (node15 != null)
                        {
                            XmlElement node16 = (XmlElement)node15.SelectSingleNode("DisplayScrollBarOption");
                            if (node16 == null)
                            {
                                XmlElement child = xDoc.CreateElement("DisplayScrollBarOption");
                                child.InnerText = ConfigValues["DisplayScrollBarOption"].ToString();
                                node15.AppendChild(child);
                            }
                            XmlElement node17 = (XmlElement)node15.SelectSingleNode("ScrollBarWidth");
                            if (node17 == null)
                            {
                                XmlElement child = xDoc.CreateElement("ScrollBarWidth");
                                child.InnerText = ConfigValues["ScrollBarWidth"].ToString();
                                node15.AppendChild(child);
                            }
                        }
                    }

                    // Each remaining section is handled the same way: a missing section is not
                    // created, and a missing setting inside an existing section is appended at its
                    // end.
                    XmlElement node18 = (XmlElement)root.SelectSingleNode("IdleDisplayPresentation");
                    if (node18 != null)
                    {
                        XmlElement node19 = (XmlElement)node18.SelectSingleNode("DisplayTopazLogo");
                        if (node19 == null)
                        {
                            XmlElement child = xDoc.CreateElement("DisplayTopazLogo");
                            child.InnerText = ConfigValues["DisplayTopazLogo"].ToString();
                            node18.AppendChild(child);
                        }
                        XmlElement node20 = (XmlElement)node18.SelectSingleNode("DisableGemViewWhenExiting");
                        if (node20 == null)
                        {
                            XmlElement child = xDoc.CreateElement("DisableGemViewWhenExiting");
                            child.InnerText = ConfigValues["DisableGemViewWhenExiting"].ToString();
                            node18.AppendChild(child);
                        }
                    }
                    XmlElement node21 = (XmlElement)root.SelectSingleNode("AddFields");
                    if (node21 != null)
                    {
                        XmlElement node22 = (XmlElement)node21.SelectSingleNode("ShowSignatureStamp");
                        if (node22 == null)
                        {
                            XmlElement child = xDoc.CreateElement("ShowSignatureStamp");
                            child.InnerText = ConfigValues["ShowSignatureStamp"].ToString();
                            node21.AppendChild(child);
                        }
                    }
                    XmlElement node23 = (XmlElement)root.SelectSingleNode("MultipleLanguageSupport");
                    if (node23 != null)
                    {
                        XmlElement node24 = (XmlElement)node23.SelectSingleNode("CheckForOtherLanguage");
                        if (node24 == null)
                        {
                            XmlElement child = xDoc.CreateElement("CheckForOtherLanguage");
                            child.InnerText = ConfigValues["CheckForOtherLanguage"].ToString();
                            node23.AppendChild(child);
                        }
                    }
                    XmlElement node25 = (XmlElement)root.SelectSingleNode("StringTableName");
                    if (node25 != null)
                    {
                        XmlElement node26 = (XmlElement)node25.SelectSingleNode("Name");
                        if (node26 == null)
                        {
                            XmlElement child = xDoc.CreateElement("Name");
                            child.InnerText = ConfigValues["Name"].ToString();
                            node25.AppendChild(child);
                        }
                    }
                    XmlElement node27 = (XmlElement)root.SelectSingleNode("GemViewReset");
                    if (node27 != null)
                    {
                        XmlElement node28 = (XmlElement)node27.SelectSingleNode("GVTimeInterval");
                        if (node28 == null)
                        {
                            XmlElement child = xDoc.CreateElement("GVTimeInterval");
                            child.InnerText = ConfigValues["GVTimeInterval"].ToString();
                            node27.AppendChild(child);
                        }
                    }
                    XmlElement node29 = (XmlElement)root.SelectSingleNode("DocumentOptions");
                    if (node29 != null)
                    {
                        XmlElement node30 = (XmlElement)node29.SelectSingleNode("StoreSignedDocument");
                        if (node30 == null)
                        {
                            XmlElement child = xDoc.CreateElement("StoreSignedDocument");
                            child.InnerText = ConfigValues["StoreSignedDocument"].ToString();
                            node29.AppendChild(child);
                        }
                    }
                    // DocumentOptions is looked up again here and finds the same element as
                    // node29, which may now have StoreSignedDocument appended.
                    XmlElement node31 = (XmlElement)root.SelectSingleNode("DocumentOptions");
                    if (node31 != null)
                    {
                        XmlElement node32 = (XmlElement)node31.SelectSingleNode("IncludeAuditXMLFiles");
                        if (node32 == null)
                        {
                            XmlElement child = xDoc.CreateElement("IncludeAuditXMLFiles");
                            child.InnerText = ConfigValues["IncludeAuditXMLFiles"].ToString();
                            node31.AppendChild(child);
                        }
                    }
                    // Save overwrites the file at the same path it was loaded from.
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("ADMINISTRATOR :: Before UpdateConfigurationDataXml =" + _configurationFilePath);
                    }
                    //save the output to a file
                    xDoc.Save(_configurationFilePath);
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Information Saved successfully");
                    }
                }

            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR::UpdateConfigurationDataXml:EXCEPTION:" + ex.Message);
                }
            }

        }

        /// <summary>
        /// Copies the trimmed text of the confirmation message box into the MessageText element
        /// under each DoneButton element of the string-table file, then saves the file. An empty or
        /// whitespace-only text box leaves the stored message unchanged. The file is saved even
        /// when there is no DoneButton or MessageText element, or the root is null.
        /// </summary>
        private void UpdateStringTableMessageTxt()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(_StringTableFilePath);
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: UpdateStringTableMessageTxt =" + _StringTableFilePath);
                }
                XmlElement root = xDoc.DocumentElement;
                if (root != null)
                {
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // Every root child named DoneButton is visited, and because of the break
                        // only the first MessageText child of each is considered.
                        if (node.Name == "DoneButton")
                        {
                            foreach (XmlNode InnerNode in node.ChildNodes)
                            {
                                if (InnerNode.Name == "MessageText")
                                {
                                    // Trimming makes a text box that holds only spaces count as
                                    // empty.
                                    if (string.IsNullOrEmpty(txtConfirmationMsg.Text.Trim())) //if text box is empty.
                                        break;
                                    InnerNode.InnerText = txtConfirmationMsg.Text.Trim();
                                    break;
                                }
                            }
                        }
                    }
                }
                //save the output to a file
                xDoc.Save(_StringTableFilePath);
                if (log.IsDebugEnabled)
                {
                    log.Debug("Saved string message to string table successfully");
                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("ADMINISTRATOR :: UpdateStringTableMessageTxt :EXCEPTION:" + ex.Message);
                }
            }
        }

        #endregion
    }
}
