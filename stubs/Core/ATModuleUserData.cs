// Stand-in for the Atlas server: the per-user data that one of the server's modules keeps;
// the module drops a user's data when it hears that the user is removed.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
    public abstract class ATModuleUserData
    {
        private readonly Dictionary<Guid, object> m_userData = new Dictionary<Guid, object>();

        public void SetUserData(Guid a_userGuid, object a_data)
        {
            lock (m_userData)
            {
                m_userData[a_userGuid] = a_data;
            }
        }

        public object GetUserData(Guid a_userGuid)
        {
            lock (m_userData)
            {
                object data;
                return m_userData.TryGetValue(a_userGuid, out data) ? data : null;
            }
        }

        /// <summary>The users the module keeps data for.</summary>
        public List<Guid> GetUserGuids()
        {
            lock (m_userData)
            {
                return new List<Guid>(m_userData.Keys);
            }
        }

        /// <summary>Drops the data of the given users that exist, and reports them as done.</summary>
        protected void ResetUsersToDefault(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done)
        {
            var done = new List<ATGuid>();
            foreach (ATGuid userGuid in a_userGuids ?? new List<ATGuid>())
            {
                if (User.ATUserManager.Instance.UserExists(userGuid))
                {
                    RemoveUserData(userGuid);
                    done.Add(userGuid);
                }
            }

            a_done?.Invoke(done);
        }

        protected void RemoveUserData(Guid a_userGuid)
        {
            lock (m_userData)
            {
                m_userData.Remove(a_userGuid);
            }
        }
    }
}
