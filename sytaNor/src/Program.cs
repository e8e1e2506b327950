/*
 * Starts the application. It configures logging, enables visual styles, and opens a display object
 * created by Utilities. It then builds the caption and the folder paths under the common and
 * personal data folders, and runs the signing form on the tablet's screen. StartHomeScreen checks
 * that a pen display is connected, loads the XML configuration into the static fields, picks a
 * screen index, creates PDFSigner, copies each setting into its fields and shows it modally.
 * LoadConfigurationDataFromXMLFile hands off to LoadInformationFromConfig, which reads one XPath
 * node per setting, and a missing node leaves that field's default. Failures are logged at debug
 * level or shown in a message box, and Main simply returns afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using log4net.Config;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;
using SigUtil;
using AxWMPLib;
using System.Threading;

namespace sytaNor
{
    static class Program
    {
        #region Logger
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Global Variables
        /// <summary>
        /// These defaults hold when the configuration has no matching node: scroll bar option
        /// empty, font size 0, signature stamp off and logo shown.
        /// </summary>
        private static string _scrollBarOption = string.Empty;
        private static int _fontSize = 0;
        private static bool _showSignatureStamp = false;
        private static bool _displayTopazLogo = true;
        #endregion

        #region Configurable Parameters
        private static string _caption;
        private static string _msg_client_not_Available;
        private static string _storagePath;
        private static string _inputFolderPath;
        private static string _selectionfFolderPath;
        private static string _defaultDocPathforOriginator;
        private static Color _inkColor;
        private static string _configurationFilePath;
        private static string _signPosition;
        private static string _maxEnlargeFactorValue;
        /// <summary>
        /// The ink thickness stays 2 unless the InkThickness node sets it.
        /// </summary>
        private static int _inkThickness = 2;
        /// <summary>
        /// This is a zero-based index into Screen.AllScreens. StartHomeScreen uses it only when
        /// _noDriverMode is true.
        /// </summary>
        private static int _gvSelectedMonitorNumber;
        private static bool _noDriverMode;
        private static bool _showConfigMsgOption;
        private static bool _CheckSignatureSpots ;
        private static bool _automaticallyConfirmSign;
        private static bool _standard;
        private static bool _addSignFields;
        private static bool _enableAutosigInsert;
        private const int _MaxLength = 16;
        private static Dictionary<string, object> _configValues = null;
        private static string _configFileDir = string.Empty;
        #endregion

        #region Constants
        /// <summary>
        /// _tabletDisplay is public and is set true only in StartHomeScreen, after the pen display
        /// check passes and a screen index has been chosen.
        /// </summary>
        public static bool _tabletDisplay = false;
        private const string MSG_INVALID_SCREEN_NUMBER = "The screen number selected is invalid.";
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Get the log4net configuration    
            try
            {
                // Called without arguments, Configure reads the log4net settings from the
                // application's config file. Without them there, the debug calls below write
                // nothing.
                log4net.Config.XmlConfigurator.Configure();

                // Enable visual style to the process 
                Application.EnableVisualStyles();
                // This must run before any window is created, because WinForms throws
                // InvalidOperationException if it is called after the first one.
                Application.SetCompatibleTextRenderingDefault(false);
                
                if (log.IsDebugEnabled)
                {
                    log.Debug(" ****************** TD MAIN ************* ");
                }
                // If Utilities cannot create its display object, the program stops here before any
                // window or message box appears and only logs an error.
                if(!Utilities.CreateAutoContextGemView())
                {
                    log.Error("Failed to Create GemView Object");
                    return;
                }
                Utilities.GemView.Open();                
                // _caption must be set before StartHomeScreen runs, because the paths below, the
                // message box titles and LoadInformationFromConfig all build on it.
                _caption = "pDoc Signer Duo";
                _msg_client_not_Available = _caption + " could not find a GemView Tablet Display attached. Check and try again.";

                // Example: with CommonApplicationData at C:\ProgramData, this gives
                // C:\ProgramData\<caption>\ConfigurationData.xml. The storage, forms and monitor
                // paths end in a backslash so file names can be appended directly.
                _configurationFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _caption + @"\ConfigurationData.xml"; 

                _storagePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + _caption + @"\";
                _selectionfFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _caption + @"\Standard Forms\";
                _inputFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _caption + @"\Monitor\";
               _defaultDocPathforOriginator = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _caption + @"\Standard Forms\" + _caption + " Sample Document.pdf";                               
                // The result is only logged, and Main returns either way.
                bool flagredirect = StartHomeScreen();
                if (!flagredirect)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Main :: Unable to start home screen");
                    }
                }
              
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDoc Signer Main EXCEPTION = " + ex.Message);
                }
            }
       
        }

        /// <summary>
        /// Method to open window on tablet display
        /// </summary> 
        /// <returns></returns>
        private static bool StartHomeScreen()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Program :: In StartHomeScreen");
                }
                // The index stays 0 when there is one screen and driver mode is used, so the form
                // opens on the first entry of Screen.AllScreens.
                int _gvScreenNumber = 0;
                SigUtil.PenDisplay topazDevice = new SigUtil.PenDisplay();
                string appLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The SDK config file is looked for next to the executable, not in the data
                // folders built in Main.
                string softTokenPath = appLocation + "\\pDocSDKConfig.enc";
                Thread.Sleep(500);
                SigUtil.ReadConfig config = new SigUtil.ReadConfig();
                // The TabletDisplays value read from that file is what IsPenDisplayConnected
                // checks the attached displays against.
                config.ReadConfigInfo(softTokenPath, "<CONFIG_KEY>");
                bool is_gemview = topazDevice.IsPenDisplayConnected(config.TabletDisplays); 
              
                if (log.IsDebugEnabled)
                {
                    log.Debug("Program :: In StartHomeScreen" + is_gemview.ToString());
                }
                
                // Without a pen display, the user is told, an application exit is requested, and
                // no configuration is loaded.
                if (!is_gemview)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Program :: StartHomeScreen :: Pen Display not connected");
                    }
                    MessageBox.Show(_msg_client_not_Available, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Application.Exit();
                    return false;
                }

                //load config in try catch
                LoadConfigurationDataFromXMLFile();  
                if (log.IsDebugEnabled)
                {
                    log.Debug("Program :: StartHomeScreen :: Pen Display connected");
                }
                //This part of code is required fortheTablet driver mode
                string lpIniFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Tablet\aiptbl.ini";

                // The configuration has been loaded by this point, which the branch below needs
                // because _noDriverMode and _gvSelectedMonitorNumber come from it.
                Screen[] allScreens = Screen.AllScreens;

                // When OperatePenIndependently is 1, the configured index is used if that screen
                // exists. With 3 screens, index 2 is accepted, while index 3 shows the
                // invalid-screen message and returns false.
                if (_noDriverMode)
                {
                    if (allScreens.Length > _gvSelectedMonitorNumber)
                    {
                        _gvScreenNumber = _gvSelectedMonitorNumber;
                    }
                    else
                    {
                         ShowMessage(MSG_INVALID_SCREEN_NUMBER, false);
                        return false;
                    }
                }
                else
                {
                    // Otherwise, with exactly 2 screens the PenDisplay object reports the monitor,
                    // and with more than 2 the last one is taken, so 4 screens give index 3.
                    if (allScreens.Length == 2)
                    {
                        _gvScreenNumber = topazDevice.GetTDMonitorNumber();
                    }
                    else if (allScreens.Length > 2)
                    {
                        _gvScreenNumber = allScreens.Length - 1;
                    }
                    if (allScreens.Length == 1 && _gvScreenNumber == 1)
                    {
                        ShowMessage(MSG_INVALID_SCREEN_NUMBER, false);
                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Invalid screen number selected.");
                        }
                        return false;
                    }
                }
  
                if (log.IsDebugEnabled)
                {
                    log.Debug("StartHomeScreen : Before calling PDFSigner constructor.");                   
                    
                }

                // The form is built before its fields are filled, so its constructor cannot see
                // the settings assigned below. They must all be set before ShowDialog.
                PDFSigner form = new PDFSigner();


                _tabletDisplay = true; // GV is connected to the System

                form._tabletDisplayName = topazDevice.ManfacturerName;

                form._ScreenNum = _gvScreenNumber;

                form._SigningScreen = false;

                // A borderless form lets the working area be covered edge to edge.
                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                //Following two lines are displays the window on TD.

                form.Left = allScreens[_gvScreenNumber].WorkingArea.Left;

                // Left and Top place the form on the chosen screen's working area. Because
                // StartPosition is set to Manual below, those coordinates are kept when the form
                // is shown.
                form.Top = allScreens[_gvScreenNumber].WorkingArea.Top;

                // Without a window manager (X11) Maximized alone does not resize the form.
                form.Size = allScreens[_gvScreenNumber].WorkingArea.Size;

                // The state is set to Normal first so the bounds above apply, and then to
                // Maximized, which maximizes the form on the screen that holds it.
                form.WindowState = System.Windows.Forms.FormWindowState.Normal;

                form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;

                // Each configuration field is copied to a form field of the same name. A new
                // setting read in LoadInformationFromConfig needs a matching line here to reach
                // the form.
                form._displayTopazLogo = _displayTopazLogo;

                form._showConfigMsgOption = _showConfigMsgOption;

                form._CheckSignatureSpots = _CheckSignatureSpots;

                form._automaticallyConfirmSign = _automaticallyConfirmSign;

                form._standard = _standard;

                form._signPosition = _signPosition;

                form._fontSize = _fontSize;

                form._noDriverMode = _noDriverMode;

                form._inkColor = _inkColor;

                form._inkThickness = _inkThickness;

                form._configurationFilePath = _configurationFilePath;

                form._enableAutosigInsert = _enableAutosigInsert;

                form._showSignatureStamp = _showSignatureStamp;

                // This blocks until the form closes, and only then does StartHomeScreen log and
                // return true.
                form.ShowDialog();

                if (log.IsDebugEnabled)
                {
                    log.Debug("Program :: Out StartHomeScreen");
                }
                return true;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Program :: StartHomeScreen EXCEPTION = " + ex.Message);
                }
                return false;
            }

        }

        /// <summary>
        /// Method to get gemview screen 
        /// </summary>
        /// <returns>gemview screen number</returns>
        private static int GetGVScreenNumber(string _tabletDisplayName)
        {
            try
            {
                // Returns the index of the first screen whose size matches the model named in
                // _tabletDisplayName. It returns 0 when nothing matches or an error occurs, so a
                // result of 0 alone does not prove a match.
                int _gvScreenNumber = 0;
                Screen[] allScreens = Screen.AllScreens;
                for (int i = 0; i < allScreens.Length; i++)
                {
                    // Bounds is the full screen size, not the working area, so a taskbar does not
                    // affect the match.
                    bool is_gemView = isGemView(_tabletDisplayName, allScreens[i].Bounds.Width, allScreens[i].Bounds.Height);
                    if (is_gemView)
                    {
                        _gvScreenNumber = i;
                        break;
                    }
                }
                return _gvScreenNumber;
            }                
                
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("GetGVScreenNumber :: GetTabletDisplayInformation :: EXCEPTION = " + ex.Message);
                }
                return 0;
            }
            
        }

        /// <summary>
        /// Method to determine if it is the Gemview
        /// </summary>
        /// <param name="_tabletDisplayName">Tablet display name</param>
        /// <param name="SCW">Screen Width</param>
        /// <param name="SCH">Screen Height</param>
        /// <returns>True if it is GemView</returns>
        private static bool isGemView(string _tabletDisplayName, int SCW, int SCH)
        {
            try 
            {
                
                // The model is the second space-separated word of the name, so "A 10 B" gives
                // "10". A one-word name throws IndexOutOfRangeException, which the catch turns
                // into false.
                string _gvModel = _tabletDisplayName.Split(' ')[1];
                

                // Validate the resolution by condiering the portrait, landscape and scaling mode value
                if (_gvModel == "10")
                {
                    // A square size goes to the portrait branch and never matches. Example for
                    // model 10: 1280 × 800 matches as landscape and 800 × 1280 as portrait, while
                    // 1920 × 1200 does not match.
                    if (SCW > SCH) // Landscape
                    {
                        if (SCW == 1280 && SCH == 800) return true;
                    }
                    else           // Portrait
                    {
                        if (SCH == 1280 && SCW == 800) return true;
                    }
                }
                else if (_gvModel == "16")
                {
                    // Model 16 expects 1366 × 768 and model 7 expects 1024 × 600, each in either
                    // orientation. Any other model text falls through to false.
                    if (SCW > SCH) // Landscape
                    {
                        if (SCW == 1366 && SCH == 768) return true;
                    }
                    else   // Portrait
                    {
                        if (SCH == 1366 && SCW == 768) return true;
                    }
                }
                else if (_gvModel == "7")
                {
                    if (SCW > SCH) // Landscape
                    {
                        if (SCW == 1024 && SCH == 600) return true;
                    }
                    else   // Portrait
                    {
                        if (SCH == 1024 && SCW == 600) return true;
                    }
                }
                
            }
            catch 
            {
                return false;
            }
            
            return false;

        }


        /// <summary>
        /// Method to get signature infomation from config data xml
        /// </summary>
        private static void LoadInformationFromConfig()
        {
            try
            {
                // The path is rebuilt from _caption with the same expression Main uses for
                // _configurationFilePath.
                string filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + _caption + @"\ConfigurationData.xml"; ;

                bool configFileExists = File.Exists(filePath);
                
                // If the file is missing, ConfigurationData is asked to create it. If that also
                // fails, the method returns and every setting keeps its default.
                if (!configFileExists)
                {
                    pDocDuoConfigurationData.ConfigurationData configurationData = new pDocDuoConfigurationData.ConfigurationData();
                    configFileExists = configurationData.CreateConfigurationFile();                        
                }
                if (!configFileExists)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Could not find the config file.");
                    }
                    return;
                }

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(filePath);

                // Each XPath is evaluated from the document, so the root element must be
                // pDocDuoInformation. A node that is not found gives null, and its field keeps its
                // current value.
                string xpath_operate_penIndependently = "pDocDuoInformation/Signer/OperatePenIndependently";
                string xpath_TDinformation = "pDocDuoInformation/Signer/GVTDMonitorNumber";
                string xpath_DisplayTopazLogo = "pDocDuoInformation/IdleDisplayPresentation/DisplayTopazLogo"; 
                string xpath_showConfirmationMsg = "pDocDuoInformation/Signer/ShowConfirmationMsg";
                string xpath_CheckSignatureSpots = "pDocDuoInformation/Signer/CheckSignatureSpots";
                string xpath_automaticallyConfirmSigner = "pDocDuoInformation/Signer/AutomaticallyConfirmSigner";
                string xpath_signatureFieldPresentation = "pDocDuoInformation/Signer/SignatureFieldPresentation";
                string xpath_signPosition = "pDocDuoInformation/Signer/SignPosition";
                string xpath_fontSize = "pDocDuoInformation/Signer/FontSize";
                string xpath_inkColor = "pDocDuoInformation/Signer/InkColor";
                string xpath_inkThickness = "pDocDuoInformation/Signer/InkThickness";
                string xpath_addSignField = "pDocDuoInformation/AddFields/AddSignaturefields";
                string xpath_showSignatureStamp = "pDocDuoInformation/AddFields/ShowSignatureStamp";

                XmlNode gvTDMonitorNumberNodeL = xmlDocument.SelectSingleNode(xpath_TDinformation);
                if (gvTDMonitorNumberNodeL != null)
                {
                    // Convert.ToInt32 throws on non-numeric text, which jumps to the catch and
                    // skips every setting read after this one.
                    _gvSelectedMonitorNumber = Convert.ToInt32(gvTDMonitorNumberNodeL.InnerText);
                }
                
                XmlNode operateIndependentlyNodeL = xmlDocument.SelectSingleNode(xpath_operate_penIndependently);
                if (operateIndependentlyNodeL != null)
                {
                    // Only the text 1 turns driver-less mode on. Any other text, including empty
                    // text, turns it off.
                    if (operateIndependentlyNodeL.InnerText == "1")
                    {
                        _noDriverMode = true;
                    }
                    else
                    {
                        _noDriverMode = false;
                    }
                }

                //////Settings for Idle Display Presentation
                XmlNode displayTopazLogoNode = xmlDocument.SelectSingleNode(xpath_DisplayTopazLogo);
                if (displayTopazLogoNode != null)
                {
                    if (displayTopazLogoNode.InnerText == "1")
                    {
                        _displayTopazLogo = true;
                    }
                    else
                    {
                        _displayTopazLogo = false;
                    }
                }
                XmlNode showConfirmationMsgNode = xmlDocument.SelectSingleNode(xpath_showConfirmationMsg);
                if (showConfirmationMsgNode != null && showConfirmationMsgNode.InnerText != null)
                {
                    // Unlike the other flags, only 1 and 2 are acted on. Any other value leaves
                    // _showConfigMsgOption as it was, which is false unless set earlier.
                    if (showConfirmationMsgNode.InnerText == "1")
                    {
                        _showConfigMsgOption = true;
                    }
                    else if (showConfirmationMsgNode.InnerText == "2")
                    {
                        _showConfigMsgOption = false;
                    }
                }

                XmlNode CheckSignatureSpotsNode = xmlDocument.SelectSingleNode(xpath_CheckSignatureSpots);
                if (CheckSignatureSpotsNode != null && CheckSignatureSpotsNode.InnerText != null)
                {
                    if (CheckSignatureSpotsNode.InnerText == "1")
                    {
                        _CheckSignatureSpots = true;
                    }
                    else
                    {
                        _CheckSignatureSpots = false;
                    }
                }

                XmlNode automaticallyConfirmSignerNode = xmlDocument.SelectSingleNode(xpath_automaticallyConfirmSigner);
                if (automaticallyConfirmSignerNode != null && automaticallyConfirmSignerNode.InnerText != null)
                {
                    if (automaticallyConfirmSignerNode.InnerText == "1")
                    {
                        _automaticallyConfirmSign = true;
                    }
                    else
                    {
                        _automaticallyConfirmSign = false;
                    }
                }
                XmlNode signatureFieldPresentationNode = xmlDocument.SelectSingleNode(xpath_signatureFieldPresentation);

                if (signatureFieldPresentationNode != null)
                {
                    if (signatureFieldPresentationNode.InnerText == "1")
                    {
                        _standard = true;
                    }
                    else
                    {
                        _standard = false;
                    }
                }
                XmlNode signPositionNode = xmlDocument.SelectSingleNode(xpath_signPosition);
                if (signPositionNode != null)
                {
                    _signPosition = Convert.ToString(signPositionNode.InnerText);
                }
                //////Settings for SignatureField Presentation
                XmlNode fontSizeNode = xmlDocument.SelectSingleNode(xpath_fontSize);
                if (fontSizeNode != null)
                {
                    // FontSize must be a whole number. A value like 12.5 throws and stops the
                    // remaining reads.
                    _fontSize = Convert.ToInt32(fontSizeNode.InnerText);
                }
                XmlNode inkColorNode = xmlDocument.SelectSingleNode(xpath_inkColor);
                if (inkColorNode != null)
                {
                    // The node holds a hex colour without the #, so 0000FF becomes #0000FF, which
                    // FromHtml turns into blue.
                    Color color = ColorTranslator.FromHtml("#" + inkColorNode.InnerText);
                    _inkColor = color;
                }
                XmlNode inkThicknessNode = xmlDocument.SelectSingleNode(xpath_inkThickness);
                if (inkThicknessNode != null)
                {
                    _inkThickness = Convert.ToInt32(inkThicknessNode.InnerText);
                }
                XmlNode enableAutoSigField = xmlDocument.SelectSingleNode(xpath_addSignField);
                if (enableAutoSigField != null)
                {
                    // The text is read as a number and then as a bool. 0 gives false, any other
                    // integer such as 2 gives true, and text such as true throws.
                    _enableAutosigInsert = Convert.ToBoolean(Convert.ToInt32(enableAutoSigField.InnerText));
                }
                XmlNode showSignatureStampField = xmlDocument.SelectSingleNode(xpath_showSignatureStamp);
                if (showSignatureStampField != null)
                {
                    _showSignatureStamp = Convert.ToBoolean(Convert.ToInt32(showSignatureStampField.InnerText));
                }
            }
            catch (Exception ex)
            {
                // Any error is shown in an error message box rather than logged. Fields read
                // before the failure keep their new values.
                ShowMessage(ex.Message, true);
            }
        }

        /// <summary>
        /// method to show messages
        /// </summary>
        /// <param name="message">message to be displayed</param>
        private static void ShowMessage(string message, bool isError)
        {
            try
            {
                // isError only picks the icon: Error for failures and Asterisk for information.
                // Any exception from MessageBox is swallowed, so callers never see it.
                if (isError)
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(message, _caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch
            {
            }
        }
        private static void LoadConfigurationDataFromXMLFile()
        {
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadConfigurationDataFromXMLFile");
                } 

                pDocDuoConfigurationData.ConfigurationData configurationData = new pDocDuoConfigurationData.ConfigurationData();
                // _configValues is filled first, and then the XML file is read node by node. If
                // GetConfigurationData throws, LoadInformationFromConfig is skipped and every
                // setting keeps its default.
                _configValues = configurationData.GetConfigurationData();
                LoadInformationFromConfig();
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("LoadConfigurationDataFromXMLFile :: Exception :" + ex.Message);
                }
            }
           
        }
    }
}
