/*
 * Declares the constant texts, working state and one native import for the administrator settings
 * form, whose controls are laid out in its designer part. The message strings read as dialog text
 * for validation errors, confirmations and notices across the settings tabs. The fields hold a
 * dictionary of configuration values, folder paths, the product mode and flags about load state
 * and pen and display options. EnumDisplayMonitors gives access to the Windows list of attached
 * monitors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Drawing;
using pDocDuoConfigurationData;
using System.Runtime.InteropServices;
using System.Security;


namespace pDocDuoAdministrator
{
    public partial class frmpDocAdministrator : Form
    {
        #region Constants

        //Messages
        private const string MSG_TIME_SPAN_NULL_EMPTY = "Time span is either not specified or not in a correct format.";
        /// <summary>
        /// The numeric limits in these texts exist only as words, so any range check must be kept
        /// in step with them by hand. For example, an interval of 0 or 301 falls outside the stated
        /// 1 to 300.
        /// </summary>
        private const string MSG_TIME_INTERVAL_LIMITS = "Time interval should be between 1 and 300.";
        private const string MSG_VIDEO_PATH_NULL_EMPTY = "Please select a video to proceed.";
        private const string MSG_IMAGE_PATH_NULL_EMPTY = "Please select a image to proceed.";
        private const string MSG_VIDEO_FILE_READONLY = "The selected video is read-only. Cannot proceed. Remove the read-only attributes and try again.";
        /// <summary>
        /// The 500MB figure is text only; a size check has to compare bytes against a matching
        /// limit, 500 * 1024 * 1024 = 524288000 if binary megabytes are meant.
        /// </summary>
        private const string MSG_VIDEO_FILE_SIZE_EXCEED = "The size of the video exceeds the maximum allowed size of 500MB.";
        private const string MSG_VIDEO_DEL_READONLY = "Cannot replace the existing video as it is read-only. Remove the read-only attributes and try again.";
        private const string MSG_TIMEOUT_INTERVAL_LIMTS = "Signing session timeout period should be between 5 and 720.";
        private const string MSG_TIMEOUT_NULL_EMPTY = "Signing session timeout period is either not specified or not in a correct format.";
        private const string MSG_INFO_UPDATE_SUCCESS = "Information updated successfully. These changes will take effect next time when the Originator starts.";
        private const string MSG_SCROLL_WIDTH_NULL_EMPTY = "Scroll bar width is either not specifed or not in a correct format.";
        private const string MSG_SCROLL_WIDTH_LIMITS = "Scroll bar width should be between 17 and 85.";
        private const string MSG_TEXT_LENGTH_LIMIT = "Length of text added to document name should be between 1 and 50.";
        private const string MSG_TEXT_LENGTH_NULL_EMPTY = "Length of text added to document name is either not specified or not in a correct format.";
        private const string MSG_THIS_DOCNAME_EMPTY = "Document name is not specified. Please provide document name and try again.";
        /// <summary>
        /// The embedded \n splits the text across two lines when shown. This text and the ones for
        /// removing or replacing an identifier, unapplied changes and choosing None are phrased as
        /// questions, so they read as prompts that need a yes or no answer.
        /// </summary>
        private const string MSG_RESTART = "Changing the scroll bar width requires you to restart the computer.\nDo you want to continue?";
        private const string MSG_PDFUNIQUE_TEXT_EMPTY = "Unique identifier for PDF document cannot be empty.";
        private const string MSG_FIELDDEFIN_PATH_EMPTY = "Field Definition File path cannot be empty. Please select it.";
        private const string MSG_PDFUNIQUE_INFO_UPADATE = "Unique identifier for PDF document added successfully.";
        private const string MSG_PDFUNIQUE_EXISTS = "Unique identifier for PDF document already exists. Please enter another identifier.";
        private const string MSG_REMOVE_PDFIDENTIFIER = "Do you want to remove the selected unique identifier for a PDF document from the list?";
        private const string MSG_FIELDDEFFILE_PATH_ERROR = "Please select field definition files for static PDF documents from selected folder.";
        private const string MSG_PDFUNIQUEIDEN_REPLACE = "Unique identifier already exists for the selected field definition file. Do you want to replace it?";
        private const string MSG_PEN_OPERATE_UNINSTALL_GEMVIEW = "To make the pen operate independently of the mouse for signing, uninstall the GemView Tablet Display Manager.";
        private const string MSG_PEN_OPERATE_INSTALL_GEMVIEW = "To make the pen operate as a mouse, install the GemView Tablet Display Manager.";
        private const string MSG_UNINSTALL_TD_DRIVERS = "If the GemView Tablet Display Manager is installed,\n you must uninstall it before proceeding.";
        private const string MSG_INSTALL_TD_DRIVERS = "To make the pen operate as a mouse, the GemView Tablet Display Manager must be installed.\n Install the GemView Tablet Display Manager before proceeding.";
        /// <summary>
        /// The storage, input and selection folders named here are held in _storagePath,
        /// _inputFolderPath and _selectionFolderPath below.
        /// </summary>
        private const string MSG_FOLDERMATCH_ERROR = "Please select different folders for document storage, input for automatic operation and document selection.";
        private const string MSG_STORAGEPATH_EMPTY = "Storage folder path is not specified. Please provide storage folder path and try again.";
        private const string MSG_STORAGEPATH_NOT_EXISTS = "Storage folder path does not exists. Please provide a valid storage folder path and try again.";
        private const string MSG_INPUTFOLDERPATH_EMPTY = "Input folder path is not specified. Please provide input folder path and try again.";
        private const string MSG_IMAGEFOLDERPATH_NOT_EXISTS = "Image folder path does not exists. Please provide a valid image folder path and try again.";
        private const string MSG_CONFIRMMSG_EMPTY = "Confirmation message is not specified. Please provide confirmation message and try again.";
        private const string MSG_INPUTFOLDERPATH_NOT_EXISTS = "Input folder path does not exists. Please provide a valid input folder path and try again.";
        private const string MSG_APPENDDATETIME_UNSELECTED = "Selecting the None option may cause previous files to be overwritten. \nDo you want to continue?";
        private const string MSG_SIGNATURESTAMP_EMPTY = "User text is not specified. Please provide text signature stamp and try again.";
        private const string MSG_CHANGES_NOT_APLLIED = "The changes you have indicated have not been applied. Do you want to apply these changes.";
        private const string MSG_DISABLE_PEN_INPUT = "This option does not disable the pen input.";
        /// <summary>
        /// The two fragments read as one sentence only once a folder name and spacing are placed
        /// between them, since neither carries a separating space.
        /// </summary>
        private const string MSG_SELECTFOLDER_NAME = "The selected storage folder name";
        private const string MSG_DOESNOT_EXIST = "does not exist. \nDo you want to create it?";
        #endregion

        #region Variables

        //Collection to hold configuration values
        private Dictionary<string, object> _configValues;

        //OnLoad 
        private string _onloadIdleDisplayType = null;
        /// <summary>
        /// Both on-load fields start as null until assigned, so any code reading them must allow
        /// for null before a value is stored.
        /// </summary>
        private string _onloadFileNamingOpt = null;

        //Variables defined        
        private string _prevScrollVal;
        private string _caption;
        private string _storagePath;
        private string _selectionFolderPath;
        private string _inputFolderPath;
        private string _productMode;
        private string _configurationFilePath;
        private string _imageFolderPath;
        private string _videoFolderPath;
        private string _confirmationMsgTxt;
        /// <summary>
        /// Unlike the flags that follow, these two bools have no initializer and take the language
        /// default of false.
        /// </summary>
        private bool _customScrollWidth;
        private bool _penOperationChecked;
        /// <summary>
        /// These flags start as false explicitly. Fields without an initializer would default to
        /// false anyway, so the written values only make the starting state visible.
        /// </summary>
        private bool _isFirstInstance = false;
        private bool _isOnLoad = false;
        private bool _rdoPreviousCheckValue = false;
        private bool _rdoDisableGVChecked;
        private bool _enableGemView = false;
        private TTCGVEnableDisable _ttcGVEnableDisable;
        private int _ScreenNumber;
        /// <summary>
        /// Held as float, the type System.Drawing.Graphics uses for its DpiX and DpiY values.
        /// </summary>
        private float _screenDPIX;
        private float _screenDPIY;
        #endregion

        #region DLLImports

        /// <summary>
        /// Win32 EnumDisplayMonitors calls the callback once for each display monitor and passes
        /// dwData through to it unchanged. Passing IntPtr.Zero for both hdc and lpRect enumerates
        /// every monitor on the desktop. The return value is marshalled as a 4-byte Win32 BOOL,
        /// which is nonzero on success. The callback delegate must stay referenced until the call
        /// returns, so the garbage collector does not free it while native code is still calling
        /// it.
        /// </summary>
        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]

        static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lpRect, MonitorEnumProc callback, int dwData);
        #endregion
    }
}
