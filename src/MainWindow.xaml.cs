/*
 * Drives a WPF window that lists targets reachable through the ConnectAL interop library, lets the
 * user pick one and choose up to four stress applets with their settings, then installs the needed
 * agents and starts those applets on that target. Startup initializes the library, fills the
 * target combo box, preselects a target named on the command line and resets the config panels;
 * closing the window uninitializes the library. listTargets builds two parallel lists: display
 * strings bound to the combo box, and the same strings prefixed by the numeric target id, so
 * getCALIDForSelectedTarget can map a selection back to an id. The start button reads each checked
 * panel into a config object, or null when unchecked, and turns each object into a space-separated
 * argument string for its applet. Every message goes through logMessageHandler, which queues text
 * onto the log box's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Runtime.InteropServices;
using System.IO;
using ConnectAL.Interop;


namespace Target2Stress
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Multiplier from seconds to milliseconds, applied to the monkey test duration when its
        /// argument string is built.
        /// </summary>
        private const int c_iMilliSecConversion = 1000;
        /// <summary>
        /// Rebuilt by listTargets as "id | name_[uniqueId]", one entry per combo box item and in
        /// the same order; getCALIDForSelectedTarget searches it to recover the numeric id.
        /// </summary>
        private List<string> targetsWithCALId = new List<string>();
        /// <summary>
        /// Agent names and applet class ids are paired by index: 0 is the monkey test, 1 CPU, 2
        /// file and 3 heap, and the start handler picks class ids by these positions.
        /// </summary>
        private string [] sArrAgentNames = new string[]{"Monkey Test", "stresscpu", "stressfile", "stressheap"};
        private uint [] nArrClassIds = new uint[]{ 17258411, 5537320, 17563269, 17580629 };//!!!HARDCODED HERE!!

        /// <summary>
        /// Signature passed to Dispatcher.BeginInvoke so that log lines are appended on the UI
        /// thread.
        /// </summary>
        public delegate void dlgLogWindowMethod(string line);

        public MainWindow()
        {
            // Order matters: the library is initialized before targets are listed, the combo box
            // is filled before the command line is matched against it, and the panels are reset
            // last so that the config area is enabled only if a target ended up selected. Any
            // exception is logged and the window still opens.
            InitializeComponent();
            try
            {
                logMessageHandler("Starting Stress2App...");
                CALInitialize();
                refreshTargets();//Populates the combo box cboTargets
                logMessageHandler("Targets populated...");
                processCmdLine();//Preselect a target if given on the command line
                InitializeAllConfigPanels();
                logMessageHandler("Ready...");
            }
            catch (Exception e)
            {
                logMessageHandler(e.Message + "while in MainWindow");
            }
        }

        //
        //EVENT HANDLERS FOR LISTVIEW ITEMS
        //
        private void lviStressCPU_Selected(object sender, RoutedEventArgs e)
        {
            //CPU Config - Visible
            //File System Config - Hidden
            //Heap Config - Hidden
            //Monkey Test Config - Hidden
            panelStressCPU.Visibility = Visibility.Visible;
            // Each list item handler shows only its own settings panel and hides the other three.
            panelStressFile.Visibility = Visibility.Hidden;
            panelStressHeap.Visibility = Visibility.Hidden;
            panelMonkeyTest.Visibility = Visibility.Hidden;
        }

        private void lviStressFile_Selected(object sender, RoutedEventArgs e)
        {
            //CPU Config - Hidden
            //File System Config - Visible
            //Heap Config - Hidden
            //Monkey Test Config - Hidden
            panelStressCPU.Visibility = Visibility.Hidden;
            panelStressFile.Visibility = Visibility.Visible;
            panelStressHeap.Visibility = Visibility.Hidden;
            panelMonkeyTest.Visibility = Visibility.Hidden;
        }

        private void lviStressHeap_Selected(object sender, RoutedEventArgs e)
        {
            //CPU Config - Hidden
            //File System Config - Hidden
            //Heap Config - Visible
            //Monkey Test Config - Hidden
            panelStressCPU.Visibility = Visibility.Hidden;
            panelStressFile.Visibility = Visibility.Hidden;
            panelStressHeap.Visibility = Visibility.Visible;
            panelMonkeyTest.Visibility = Visibility.Hidden;
        }

        private void lviMonkeyTest_Selected(object sender, RoutedEventArgs e)
        {
            //CPU Config - Hidden
            //File System Config - Hidden
            //Heap Config - Hidden
            //Monkey Test Config - Visible
            panelStressCPU.Visibility = Visibility.Hidden;
            panelStressFile.Visibility = Visibility.Hidden;
            panelStressHeap.Visibility = Visibility.Hidden;
            panelMonkeyTest.Visibility = Visibility.Visible;
        }

        private void cboTargets_DropDownOpened(object sender, EventArgs e)
        {
            // Queries the library again each time the list opens, so newly connected targets
            // appear; this also rebuilds targetsWithCALId.
            refreshTargets();
        }

        public void refreshTargets()
        {
            cboTargets.ItemsSource = listTargets();
        }

        public void logWindowActions(String line)
        {
                // Runs on the UI thread, reached through logMessageHandler; scrolling keeps the
                // newest line in view.
                logWindow.AppendText(line + "\n");
                logWindow.ScrollToEnd();
        }

        public void logMessageHandler(String line)
        {
            dlgLogWindowMethod log = new dlgLogWindowMethod(logWindowActions);
            // BeginInvoke queues the append and returns at once, so this can be called from any
            // thread; lines logged in the constructor show up once the dispatcher processes the
            // queue.
            logWindow.Dispatcher.BeginInvoke(log, new object[] { line });
        }

        public uint getCALIDForSelectedTarget()
        {
            // Converts the selection to a string and gives 0 when nothing is selected, no stored
            // entry contains it, or parsing throws, in which case the error is logged.
            string sSelectedItem = Convert.ToString(cboTargets.SelectedItem).Trim();
            uint nSelectedCALId = 0;
            try
            {
                if (sSelectedItem.Length > 0)
                {
                    int count = targetsWithCALId.Count;
                    int i = 0;
                    for (i = 0; i < count; i++)
                    {
                        // The first stored entry that contains the selected display text wins.
                        if (targetsWithCALId[i].Contains(sSelectedItem))
                            break;
                    }
                    if (i < count)
                    {
                        String target = targetsWithCALId[i];
                        int index = target.IndexOf('|');
                        // Takes the text before the separator. For "42 | Dev_[A1]" the '|' is at
                        // index 3, so Substring(0, 2) gives "42" and Convert gives 42.
                        string sCALId = target.Substring(0, index - 1).Trim();
                        nSelectedCALId = Convert.ToUInt32(sCALId);
                    }
                }
            }
            catch (Exception e)
            {
                logMessageHandler(e.Message + "while in getCALIDForSelectedTarget");
            }
            return nSelectedCALId;
        }

        public List<string> listTargets()
        {
            List<string> targets = new List<string>();
            try
            {
                // A zero pointer with a zero count asks only for the number of targets, which
                // sizes the buffer for the second call.
                IntPtr ptr = IntPtr.Zero;
                uint numTargets = 0;
                
		        // Cleared first so id lookups see only the current targets; if an exception stops
		        // the loop, both lists keep just the targets handled so far and the partial list
		        // is returned.
		        targetsWithCALId.Clear();
                // By setting the length to 0, the library will set the length to the required length
                CalFunctions.GetConnectedTargets(ref ptr, ref numTargets);
                if (numTargets > 0)
                {
                    // One int slot per target; Marshal.SizeOf on an int gives 4 bytes each.
                    int[] ids = new int[numTargets];
                    // Create a pointer to unmanaged memory with the correct size
                    int length = Marshal.SizeOf(ids[0]) * ids.Length;
                    ptr = Marshal.AllocHGlobal(length);
                    // Retrieve the list of ids
                    CalFunctions.GetConnectedTargets(ref ptr, ref numTargets);
                    // Copy the data from unmanaged memory to a managed array
                    Marshal.Copy(ptr, ids, 0, ids.Length);
                    // Free the unmanaged memory
                    Marshal.FreeHGlobal(ptr);

                    // For each id, the name and the unique identifier are read with the same
                    // ask-for-length, allocate, read, free sequence.
                    for (int i = 0, total = ids.Length; i < total; i++)
                    {
                        // By setting the length to 0, the library will set the length to the required length
                        uint requiredLength = 0;
                        ptr = IntPtr.Zero;
                        // Same two-call pattern: a null buffer with length 0 returns the needed
                        // length in requiredLength, which sizes the name buffer.
                        CalFunctions.GetTargetName((uint)ids[i], ptr, ref requiredLength);
                        // Create a character array with the correct size
                        char[] name = new char[requiredLength];
                        // Create a pointer to unmanaged memory with the correct size
                        // Marshal.SizeOf on a char gives its unmanaged size, so the buffer holds
                        // one byte per character and the copy below reads it byte by byte.
                        length = Marshal.SizeOf(name[0]) * name.Length;
                        ptr = Marshal.AllocHGlobal(length);
                        // Retrieve the name
                        CalFunctions.GetTargetName((uint)ids[i], ptr, ref requiredLength);
                        // Copy the data from unmanaged memory to a managed array
                        for (int j = 0; j < length; j++)
                        {
                            // Each unmanaged byte is widened to a char, one character per byte.
                            name[j] = (char)Marshal.ReadByte(ptr, j);
                        }
                        // Free the unmanaged memory
                        Marshal.FreeHGlobal(ptr);

                        // By setting the length to 0, the library will set the length to the required length
                        requiredLength = 0;
                        ptr = IntPtr.Zero;
                        // A zero pointer with length 0 again asks only for the length the
                        // identifier needs.
                        CalFunctions.GetTargetUniqueIdentifier((uint)ids[i], ptr, ref requiredLength);
                        // Create a character array with the correct size
                        char[] id = new char[requiredLength];
                        // Create a pointer to unmanaged memory with the correct size
                        length = Marshal.SizeOf(id[0]) * id.Length;
                        ptr = Marshal.AllocHGlobal(length);
                        // Retrieve the unique identifier
                        CalFunctions.GetTargetUniqueIdentifier((uint)ids[i], ptr, ref requiredLength);

                        // Copy the data from unmanaged memory to a managed array
                        for (int j = 0; j < length; j++)
                        {
                            id[j] = (char)Marshal.ReadByte(ptr, j);
                        }
                        // Free the unmanaged memory
                        Marshal.FreeHGlobal(ptr);

                        // Name "Dev" with identifier "A1" and id 7 gives "Dev_[A1]" for display
                        // and "7 | Dev_[A1]" for the id lookup.
                        targets.Add(new string(name) + "_[" + new string(id) + "]");
                        targetsWithCALId.Add(ids[i] + " | " + new string(name) + "_[" + new string(id) + "]");
                    }
                }
            }
            catch (Exception e)
            {
                logMessageHandler(e.Message + " while listing targets");
            }
            return targets;
        }

        //"Stress2Apps.exe target1 & exit"
        public void processCmdLine()
        {
            //Split at " "
            string cmdLine = Environment.CommandLine;
            try
            {
                // Skips the program name as the runtime splits it, with or without ".exe" or
                // quotes. For "\"C:\\t\\Stress2Apps.exe\" T1" the remainder is "T1".
                string sArguments = String.Join(" ", Environment.GetCommandLineArgs().Skip(1)).Trim();
                // With no arguments the method does nothing and no target is preselected.
                if (sArguments.Length > 0)
                {
                    String[] cmdLineArgs = sArguments.Split(' ');
                    if (cmdLineArgs.Length > 0)
                    {
                        //Find the target with matching identifier
                        List<string> tgts = (List<string>)cboTargets.ItemsSource;
                        // Only the first argument is used, with any quotes removed.
                        string target = cmdLineArgs[0].Replace("\"", "").Trim();
                        int count = tgts.Count;
                        int i = 0;
                        for (i = 0; i < count; i++)
                        {
                            // Matches against the bracketed unique identifier, not the name, so
                            // the argument "A1" selects "Dev_[A1]". This relies on refreshTargets
                            // having set ItemsSource to the List built by listTargets.
                            if (tgts[i].Contains("_[" + target + "]"))
                                break;
                        }
                        if (i < count)
                        {
                            // Setting the selection raises cboTargets_SelectionChanged, which
                            // resets the config panels.
                            cboTargets.SelectedItem = tgts[i];
                        }
                        else
                        {
                            // The message includes the whole raw command line, not only the parsed
                            // argument.
                            logMessageHandler("Target cannot be identified. Please manually select the Target.\nCmd Line Argument: " + cmdLine);
                            MessageBox.Show("Target cannot be identified. Please manually select the Target.\nCmd Line Argument: " + cmdLine);
                        }
                    }
                }
            }
            catch (Exception e)
            { logMessageHandler(e.Message + " while processing command line. Cmd Line: " + cmdLine); }
        }

        //
        //CAL INITIALIZE & UNINITIALIZE!
        //
        public void CALInitialize()
        {
            try
            {
                // Zero means success; any other code is logged, and construction goes on to list
                // targets anyway.
                int errcode = CalFunctions.Initialize();
                if (errcode != 0)
                {
                    logMessageHandler("Error during CAL Initialization. Error code: " + errcode);
                }
            }
            catch (Exception e)
            {
                logMessageHandler(e.Message + "while in CALInitialize");
            }
        }

        private void mainWindow_Closed(object sender, EventArgs e)
        {
            // Pairs with CALInitialize in the constructor and runs whether or not initialization
            // succeeded.
            CalFunctions.Uninitialize();
        }

        //
        //INITIALIZE ALL CONFIG SETTINGS
        //
        //If target is not selected, StressApp config cannot be configured
        public void InitializeAllConfigPanels()
        {
            //Unselect Listview
            lvApps.UnselectAll();

            //Default Listview application - Stress CPU
            lviStressCPU.IsSelected = true;

            // Shows the CPU panel to match the CPU list item selected just above.
            panelStressCPU.Visibility = Visibility.Visible;
            panelStressFile.Visibility = Visibility.Hidden;
            panelStressHeap.Visibility = Visibility.Hidden;
            panelMonkeyTest.Visibility = Visibility.Hidden;

            // Unchecking raises the Unchecked handlers only for boxes that were checked; the
            // panels are also disabled directly below, so the reset holds even when no handler
            // fires.
            chkStressCPU.IsChecked = false;
            chklviStressCPU.IsChecked = false;

            chkStressFS.IsChecked = false;
            chklviStressFS.IsChecked = false;

            chkStressHeap.IsChecked = false;
            chklviStressHeap.IsChecked = false;

            chkMonkeyTest.IsChecked = false;
            chklviMonkeyTest.IsChecked = false;

            dpStressCPU.IsEnabled = false;
            spStressFS.IsEnabled = false;
            spStressHeap.IsEnabled = false;
            spMonkeyTest.IsEnabled = false;

            // Both heap mode groups start disabled until one radio button is picked.
            sprbCustomValues.IsEnabled = false;
            sprbHAFile.IsEnabled = false;
            // Unchecked so that picking a heap mode again raises its Checked handler.
            rbCustomValues.IsChecked = false;
            rbHAFile.IsChecked = false;

            //No target selected.. Disable the config settings
            if (cboTargets.SelectedItem != null)
                spAllAppsConfig.IsEnabled = true;//BY DEFAULT ALL OF THEM ARE UNCHECKED ME!!
            else
                spAllAppsConfig.IsEnabled = false;
        }

        //
        //Config Panel Event Handlers
        //
        private void chkStressCPU_Checked(object sender, RoutedEventArgs e)
        {
            // Checking a stress box enables its settings and mirrors the tick onto the matching
            // list item checkbox; each of the three other pairs of handlers follows the same
            // pattern, and unchecking reverses both steps.
            dpStressCPU.IsEnabled = true;
            chklviStressCPU.IsChecked = true;
        }

        private void chkStressCPU_Unchecked(object sender, RoutedEventArgs e)
        {
            dpStressCPU.IsEnabled = false;
            chklviStressCPU.IsChecked = false;
        }

        private void chkStressFS_Checked(object sender, RoutedEventArgs e)
        {
            spStressFS.IsEnabled = true;
            chklviStressFS.IsChecked = true;
        }

        private void chkStressFS_Unchecked(object sender, RoutedEventArgs e)
        {
            spStressFS.IsEnabled = false;
            chklviStressFS.IsChecked = false;
        }

        private void chkStressHeap_Checked(object sender, RoutedEventArgs e)
        {
            spStressHeap.IsEnabled = true;
            chklviStressHeap.IsChecked = true;
        }

        private void chkStressHeap_Unchecked(object sender, RoutedEventArgs e)
        {
            spStressHeap.IsEnabled = false;
            chklviStressHeap.IsChecked = false;
        }

        private void chkMonkeyTest_Checked(object sender, RoutedEventArgs e)
        {
            spMonkeyTest.IsEnabled = true;
            chklviMonkeyTest.IsChecked = true;
        }

        private void chkMonkeyTest_Unchecked(object sender, RoutedEventArgs e)
        {
            spMonkeyTest.IsEnabled = false;
            chklviMonkeyTest.IsChecked = false;
        }

        private void cboTargets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any new selection wipes every earlier choice, so switching targets starts from a
            // blank configuration.
            if(cboTargets.SelectedItem != null)
                InitializeAllConfigPanels();
            else
                spAllAppsConfig.IsEnabled = false;
        }

        private void rbCustomValues_Checked(object sender, RoutedEventArgs e)
        {
            // The two heap modes are exclusive: each radio button enables its own group and
            // disables the other.
            sprbCustomValues.IsEnabled = true;
            sprbHAFile.IsEnabled = false;
        }

        private void rbHAFile_Checked(object sender, RoutedEventArgs e)
        {
            sprbHAFile.IsEnabled = true;
            sprbCustomValues.IsEnabled = false;
        }

        //Returns true is 1 or more agents fails to install or cannot be checked.. false otherwise
        public bool checkAndInstallAllAgents(uint nCALID)
        {
            // Every agent is tried even after an earlier one fails; the flag becomes true on any
            // nonzero code from either the check or the install. An exception ends the loop and
            // returns the flag as it stands.
            bool bAgentInstallFailure = false, installed = false;
            int retCode = 0;
            int count = sArrAgentNames.Length;
            try
            {
                for (int i = 0; i < count; i++)
                {
                    // The same "UserMods" argument is passed to both the check and the install
                    // call.
                    retCode = CalFunctions.IsFeatureInstalled(nCALID, sArrAgentNames[i], ref installed, "UserMods");
                    // Three outcomes: check succeeded and the agent is missing, so it is
                    // installed; check succeeded and the agent is present; or the check itself
                    // failed.
                    if (retCode == 0 && (installed == false))
                    {
                        logMessageHandler("Agent: " + sArrAgentNames[i] + " not installed. Installing...");
                        retCode = CalFunctions.InstallFeature(nCALID, sArrAgentNames[i], "UserMods");
                        if (retCode != 0)
                        {
                            logMessageHandler("Error during checkAndInstallAgent for Agent: " + sArrAgentNames[i] + ". Error code: " + retCode);
                            bAgentInstallFailure = true;
                        }
                        else
                            logMessageHandler("Agent: " + sArrAgentNames[i] + " installed successfully.");
                    }
                    else if (retCode == 0)
                        logMessageHandler("Agent: " + sArrAgentNames[i] + " already present in the target.");
                    else
                    {
                        logMessageHandler("Error during checkAndInstallAgent for Agent: " + sArrAgentNames[i] + ". Error code: " + retCode);
                        bAgentInstallFailure = true;
                    }
                }
            }
            catch (Exception e)
            {
                logMessageHandler(e.Message + "while in checkAndInstallAllAgents");
            }
            return bAgentInstallFailure;
        }


        //
        //START RUNNING STRESS2APPS.. YIPPPEEEEE.. (Its Magic time baby!!)
        //
        private void btnStartStressApps_Click(object sender, RoutedEventArgs e)
        {
            // All four configs are read before any dialog or library call, so a non-numeric field
            // throws here, is logged below, and nothing is stopped or started.
            try
            {
                //Read Configuration
                StressCPU stressCPU = processStressCPUConfigDetails();
                StressFS stressFS = processStressFSConfigDetails();
                StressHeap stressHeap = processStressHeapConfigDetails();
                MonkeyTest monkeyTest = processMonkeyTestConfigDetails();


                logMessageHandler("----- New Run of Stress Apps -----");

                //Find CAL ID of selected target from GetConnectedTarget Ids
                uint nCALID = 0;
                // Gives 0 when the selection cannot be mapped to a stored entry, and that value is
                // passed on as it is.
                nCALID = getCALIDForSelectedTarget();

                // Only "Yes" goes on; "No" shows a notice and starts nothing.
                if (MessageBox.Show("Do you want agents to be installed to the target if not already present?", "Info", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    //Check & Install Agents
                    bool bAgentInstallFailure = checkAndInstallAllAgents(nCALID);
                    if (bAgentInstallFailure == true)
                    {
                        logMessageHandler("Error: Installation of 1 or more agents failed. See log window for error details.");
                        MessageBox.Show("Error: Installation of 1 or more agents failed. See log window for error details!");
                    }
                    else
                    {
                        int retCode = 0;
                        string configXml = "";
                        //Stop Applets if already running
                        logMessageHandler("Stopping previously running applets!");
                        // Stops all four applets first; the return codes are overwritten and not
                        // checked.
                        retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[1]);
                        retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[2]);
                        retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[3]);
                        retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[0]);

                        //Start CPU Stress if selected
                        if (stressCPU != null)
                        {
                            // Each selected applet is stopped again right before it starts, and
                            // only a nonzero start code is reported as an error.
                            retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[1]);
                            // The CPU applet gets a single number, the percentage as text.
                            configXml = stressCPU.getStressCPUPercentage().ToString();
                            retCode = CalFunctions.StartApplet(nCALID, nArrClassIds[1], configXml, 0/*Deploy Args = 0*/ );
                            if (retCode != 0)
                                logMessageHandler("Error: " + retCode + " while starting Stress CPU applet: " + nArrClassIds[1]);
                            else
                                logMessageHandler("Started Stress CPU applet: " + nArrClassIds[1] + " successfully!");
                        }

                        //Start File Stress if selected
                        if (stressFS != null)
                        {
                            retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[2]);
                            // Arguments are max free, cleanup flag and simulated size in bytes; a
                            // size of 5 MB gives 5 * 1048576 = 5242880.
                            configXml = stressFS.getMaxFree() + " " + stressFS.getbCleanUp() + " " + (1048576 * stressFS.getSimFSSize());
                            retCode = CalFunctions.StartApplet(nCALID, nArrClassIds[2], configXml, 0/*Deploy Args = 0*/ );
                            if (retCode != 0)
                                logMessageHandler("Error: " + retCode + " while starting Stress File applet: " + nArrClassIds[2]);
                            else
                                logMessageHandler("Started Stress File applet: " + nArrClassIds[2] + " successfully!");
                        }

                        //Start Heap Stress if selected
                        if (stressHeap != null)
                        {
                            retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[3]);
                            //HA File
                            if (stressHeap.getFileNameLength() > 0)
                            {
                                configXml = "1 " + stressHeap.getFileName();
                            }
                            else//Custom Configuration
                            {
                                configXml = "0 " + stressHeap.getLrgBlkSize() + " " + stressHeap.getSmlBlkSize() + " " + stressHeap.getFreeRemaining();
                            }
                            retCode = CalFunctions.StartApplet(nCALID, nArrClassIds[3], configXml, 0/*Deploy Args = 0*/ );
                            if (retCode != 0)
                                logMessageHandler("Error: " + retCode + " while starting Stress Heap applet: " + nArrClassIds[3]);
                            else
                                logMessageHandler("Started Stress Heap applet: " + nArrClassIds[3] + " successfully!");
                        }

                        //Start Monkey Test if selected
                        //<operationType> <applicationClsid> <duration> <useRandomButtonStart>
                        if (monkeyTest != null)
                        {
                            retCode = CalFunctions.StopApplet(nCALID, nArrClassIds[0]);
                            // Duration goes from seconds to milliseconds: 2 minutes is stored as
                            // 120 seconds and sent as 120000, so the arguments are "1 <classId>
                            // 120000 1".
                            configXml = "1 " + monkeyTest.getClassId() + " " + (monkeyTest.getDuration() * c_iMilliSecConversion) + " 1";
                            retCode = CalFunctions.StartApplet(nCALID, nArrClassIds[0], configXml, 0/*Deploy Args = 0*/ );
                            if (retCode != 0)
                                logMessageHandler("Error: " + retCode + " while starting Monkey Test applet: " + nArrClassIds[0]);
                            else
                                logMessageHandler("Started Monkey Test applet: " + nArrClassIds[0] + " successfully!");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Info: You selected not to install agents.Stress Apps cannot be started without the agents installed!");
                }
            }
            catch (Exception err)
            {
                logMessageHandler(err.Message + "while in StartStressApps_Click");
            }
        }

        //
        //PROCESS CONFIG
        //
        public StressCPU processStressCPUConfigDetails()
        {
            StressCPU stressCPU = null;
            // Returns null when the box is unchecked, which tells the start handler to skip this
            // applet; an empty percentage leaves whatever StressCPU holds by default.
            if (chkStressCPU.IsChecked == true)
            {
                stressCPU = new StressCPU();
                string sStressCPUPercentage = txtCPUStressPercent.Text;
                
                if (sStressCPUPercentage.Length > 0)
                    stressCPU.setStressCPUPercentage(Convert.ToInt32(sStressCPUPercentage));
            }
            return stressCPU;
        }

        public StressFS processStressFSConfigDetails()
        {
            StressFS stressFS = null;
            if (chkStressFS.IsChecked == true)
            {
                stressFS = new StressFS();
                string sMaxFree/*MBs*/ = txtStressFSMaxFree.Text;
                string sSimFSSize/*MBs*/ = txtStressFSSimFSSize.Text;
                bool? clean = chkStressFSCleanUp.IsChecked;
                bool bCleanUp = false;
                if (clean != null)
                    bCleanUp = (bool)clean;

                // Convert.ToInt64 throws FormatException on an empty or non-numeric field, and
                // that is caught in the click handler.
                stressFS.setValues(Convert.ToInt64(sMaxFree), bCleanUp, Convert.ToInt64(sSimFSSize));
            }
            return stressFS;
        }

        public StressHeap processStressHeapConfigDetails()
        {
            StressHeap stressHeap = null;
            if (chkStressHeap.IsChecked == true)
            {
                // If neither radio button is checked, stressHeap stays null even though heap
                // stress is ticked.
                if (rbCustomValues.IsChecked == true)
                {
                    stressHeap = new StressHeap();
                    
                    stressHeap.setCustomValues(Convert.ToInt64(txtStressHeapLrgBlkSize.Text),//First is Largest Block... Second is smallest block!
                                               Convert.ToInt64(txtStressHeapSmlBlkSize.Text),
                                               Convert.ToInt64(txtStressHeapFree.Text));
                }
                else if (rbHAFile.IsChecked == true)
                {
                    // An empty path leaves stressHeap null, so heap stress is not started for
                    // this run.
                    if (txtFilePath.Text.Length > 0)
                    {
                        stressHeap = new StressHeap();
                        stressHeap.setHAFileName(txtFilePath.Text);
                    }
                }
            }
            return stressHeap;
        }

        public MonkeyTest processMonkeyTestConfigDetails()
        {
            MonkeyTest monkeyTest = null;
            if (chkMonkeyTest.IsChecked == true)
            {
                monkeyTest = new MonkeyTest();

                long lSecondsPerUnit = 1;//Seconds selected by default
                // The selected index picks seconds per unit: 0 is seconds, 1 is minutes, 2 is
                // hours. For example, 3 with hours selected gives 3 * 3600 = 10800 seconds.
                if (cboDuration.SelectedIndex == 1)//Minutes Selected
                    lSecondsPerUnit = 60;
                else if (cboDuration.SelectedIndex == 2)//Hours Selected
                    lSecondsPerUnit = 3600;
                monkeyTest.setValues(txtMnkTestClassId.Text, Convert.ToInt64(txtMnkTestDuration.Text) * lSecondsPerUnit);
            }
            return monkeyTest;
        }

    }
}
