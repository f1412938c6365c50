// Stand-in for the Atlas server: the base of a module that the loader creates, initialises,
// starts and asks for its objects.
namespace CALBEREL.Atlas.Loader
{
    public abstract class ATModuleInfo
    {
        public abstract string ModuleId { get; }

        public abstract string ModuleName { get; }

        public virtual int SetupIdCurrent => 0;

        /// <summary>The setup id the installation held before; 0 on a new installation.</summary>
        public int SetupIdOld { get; set; }

        public ATModuleState State { get; private set; } = ATModuleState.LOADED;

        public ATModuleInitResult Init()
        {
            ATModuleInitResult result = InitInternal();
            State = result == ATModuleInitResult.OK ? ATModuleState.INITIALIZED : ATModuleState.ERROR;
            return result;
        }

        public void Start()
        {
            StartInternal();
            State = ATModuleState.RUNNING;
        }

        public void Stop()
        {
            StopInternal();
            State = ATModuleState.STOPPED;
        }

        public object GetObject(string a_objectName)
        {
            return GetObjectInternal(a_objectName);
        }

        protected virtual ATModuleInitResult InitInternal()
        {
            return ATModuleInitResult.OK;
        }

        protected virtual void StartInternal()
        {
        }

        protected virtual void StopInternal()
        {
        }

        protected abstract object GetObjectInternal(string a_objectName);
    }
}
