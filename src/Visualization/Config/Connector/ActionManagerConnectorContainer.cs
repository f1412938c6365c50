/*
 * Keeps the action list of the connector container, mainly one creation action per installed
 * connector type. The list is rebuilt lazily: a dirty flag starts set, and a file watcher on the
 * connector DLLs sets it again when such a file is created, deleted or renamed. GetActionInfos
 * rebuilds the list before answering whenever the flag is set. While the DirectoryConnector module
 * has not started, the list holds a waiting entry instead and the flag stays set, so each later
 * request tries again.
 */
using System;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.DirectoryConnector;
using System.Security.AccessControl;
using System.IO;
using CALBEREL.Atlas.Loader;


namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    sealed class ActionManagerConnectorContainer : ATVisualActionManager
    {
        public static readonly ActionManagerConnectorContainer Instance = new ActionManagerConnectorContainer();

        /// <summary>
        /// Dirty flag; true means the action list must be rebuilt on the next GetActionInfos call.
        /// </summary>
        private bool recollectClientActions;
        private System.IO.FileSystemWatcher watcher;

        public static String ObjectName
        {
            get { return "ActionManager.ConnectorContainer"; }
        }


        private ActionManagerConnectorContainer()
            : base(Administrator.IsAdmin)
        {
            // Set before the first collection so that it actually runs; an exception from it is
            // swallowed here, and the flag then stays set so the next request retries.
            this.recollectClientActions = true;

            //Standardaktionen
            try
            {
                this.CollectClientActions();
            }
            catch
            {
            }

            // Um festzustellen, wann sich die Verfügbarkeit der Connector-DLLs ändert, wird ein FileSystemWatcher verwendet.
            this.watcher = new FileSystemWatcher(AppDomain.CurrentDomain.BaseDirectory, "DirectoryConnector*.dll");
            // Each handler only sets the dirty flag, because events arrive on a watcher thread and
            // the rebuild is left to the next GetActionInfos call.
            this.watcher.Created += new FileSystemEventHandler(watcher_Created);
            this.watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
            this.watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
            this.watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
            this.watcher.EnableRaisingEvents = true;
        }


        /// <summary>
        /// Stops events first so no handler fires during teardown, then unhooks the three handlers
        /// and disposes the watcher; removal with new delegate instances works because delegates
        /// compare by target and method.
        /// </summary>
        ~ActionManagerConnectorContainer()
        {
            if (this.watcher != null)
            {
                try { this.watcher.EnableRaisingEvents = false; } catch (ObjectDisposedException) { } // beim Beenden ist der Watcher evtl. schon finalisiert
                this.watcher.Created -= new FileSystemEventHandler(watcher_Created);
                this.watcher.Deleted -= new FileSystemEventHandler(watcher_Deleted);
                this.watcher.Renamed -= new RenamedEventHandler(watcher_Renamed);
                this.watcher.Dispose();
            }
        }


        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            this.recollectClientActions = true;
        }


        private void watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            this.recollectClientActions = true;
        }


        private void watcher_Renamed(object sender, RenamedEventArgs e)
        {
            this.recollectClientActions = true;
        }




        private void CollectClientActions()
        {
            if (this.recollectClientActions)
            {
                // The whole list is rebuilt, and the heading action goes in first so it comes
                // before the per-type actions.
                this.RemoveAllActions();

                this.AddNewAction(new ActionConnectorNewGroup());
                // Example: a started module with two installed connectors gives the heading plus
                // two creation actions and clears the flag; a module that has not started gives
                // the heading plus the waiting action and keeps the flag set.
                if (ATLoaderServices.GetModuleState("DirectoryConnector") == ATModuleState.Started)
                {

                    DCConfigCollection availableConnectors = ConnectorService.InstalledConnectors();
                    foreach (IConnectorConfigSerial connectorConfigSerial in availableConnectors)
                    {
                        // Each installed connector supplies its type key, display name and
                        // preliminary GUID, the last converted to text for the action info.
                        this.AddNewAction(new ActionConnectorNew(connectorConfigSerial.Typ, connectorConfigSerial.DisplayNameTyp,
                            connectorConfigSerial.PreliminaryGuid.ToString()));
                    }

                    this.recollectClientActions = false;
                }
                else
                {
                    this.AddNewAction(new ActionConnectorWaitForModuleStart());
                }
            }
        }

        public override string Name
        {
            get { return ObjectName; }
        }

        public override IATVisualActionInfoCollection GetActionInfos(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            // Rebuilding here picks up DLL changes and a late module start; unlike in the
            // constructor, exceptions from the rebuild reach the caller.
            this.CollectClientActions();

            return base.GetActionInfos(a_objectID, a_objectType, a_objectInfo);
        }

        public override string ModuleId
        {
            get { return "ConfigModule"; }
        }
    }
}
