using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Base of the parameter objects of a directory object: name, description, container and timestamp
    /// </summary>
    [Serializable]
    public class CFGBaseContainer : ATVisualParamObject
    {
        #region member variables

        private string m_name;
        private string m_description;

        #endregion

        #region constructors

        /// <summary>
        /// This is for derived classes. ParentGuid and ObjectGuid stay null until they are set.
        /// </summary>
        protected CFGBaseContainer()
        {
        }

        /// <summary>
        /// The parent GUID comes first, then the object's own GUID.
        /// </summary>
        public CFGBaseContainer(string a_parentGuid, string a_objectGuid)
        {
            ParentGuid = a_parentGuid;
            ObjectGuid = a_objectGuid;
        }

        #endregion

        #region public attributes

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// The object's container
        /// </summary>
        public string ParentGuid { get; set; }

        /// <summary>
        /// The object's own GUID.
        /// </summary>
        public string ObjectGuid { get; set; }

        /// <summary>
        /// The timestamp of the last change when read; an older one is rejected on save
        /// </summary>
        public DateTime ModifyTimeStamp { get; set; }

        #endregion
    }
}
