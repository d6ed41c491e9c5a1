/*
 * Works out which file system rights the current Windows user has on one file or directory by
 * reading its access rules. The constructor fills a table with one Allow/Deny pair per
 * FileSystemRights name. InitializeRights then sets flags from every rule whose identity is the
 * user's own SID or one of the user's group SIDs. The Can properties read that table, and
 * GetAllowedRights and GetDeniedRights turn them into text by reflection. Setting Path clears the
 * table and reads the rules again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace BusinessLogic
{
    public class UserAccessRights
    {
        private FileInfo pFileInfo;
        /// <summary>
        /// Keyed by enum name. Aliases such as AppendData and CreateDirectories share a value and
        /// get separate keys, but always end up with the same flags because Contains compares
        /// values.
        /// </summary>
        private Dictionary<String, AccessRight> pRights;
        private WindowsIdentity pUser;

        public UserAccessRights(string path)
        {
            // Both checks run because & does not short-circuit. The exception type is chosen by
            // extension alone: "C:\Data" gives DirectoryNotFoundException, "notes.txt" gives
            // FileNotFoundException.
            if (!File.Exists(path) & !Directory.Exists(path))
            {
                if (string.IsNullOrEmpty(System.IO.Path.GetExtension(path)))
                    throw new DirectoryNotFoundException();
                else
                    throw new FileNotFoundException();
            }

            pFileInfo = new FileInfo(path);
            pUser = WindowsIdentity.GetCurrent();
            pRights = new Dictionary<string, AccessRight>();
            // The table must hold every name before InitializeRights runs, or its indexer lookups
            // would throw.
            foreach (string right in Enum.GetNames(typeof(FileSystemRights)))
                pRights.Add(right, new AccessRight());

            InitializeRights();
        }

        /// <summary>
        /// Each Can property is true only if some matching rule allowed the right and none denied
        /// it, so a single deny wins. Several read an alias's entry holding the same value:
        /// CanCreateDirectories reads AppendData, CanListDirectory reads ReadData, CanTraverse
        /// reads ExecuteFile and CanCreateFiles reads WriteData.
        /// </summary>
        public bool CanAppendData
        {
            get { return ((!pRights[FileSystemRights.AppendData.ToString()].Deny) && (pRights[FileSystemRights.AppendData.ToString()].Allow)); }
        }

        public bool CanChangePermissions
        {
            get { return ((!pRights[FileSystemRights.ChangePermissions.ToString()].Deny) && (pRights[FileSystemRights.ChangePermissions.ToString()].Allow)); }
        }

        public bool CanCreateDirectories
        {
            get { return ((!pRights[FileSystemRights.AppendData.ToString()].Deny) && (pRights[FileSystemRights.AppendData.ToString()].Allow)); }
        }

        public bool CanCreateFiles
        {
            get { return ((!pRights[FileSystemRights.WriteData.ToString()].Deny) && (pRights[FileSystemRights.WriteData.ToString()].Allow)); }
        }

        public bool CanDelete
        {
            get { return ((!pRights[FileSystemRights.Delete.ToString()].Deny) && (pRights[FileSystemRights.Delete.ToString()].Allow)); }
        }

        public bool CanDeleteSubdirectoriesAndFiles
        {
            get { return ((!pRights[FileSystemRights.DeleteSubdirectoriesAndFiles.ToString()].Deny) && (pRights[FileSystemRights.DeleteSubdirectoriesAndFiles.ToString()].Allow)); }
        }

        public bool CanExecuteFile
        {
            get { return ((!pRights[FileSystemRights.ExecuteFile.ToString()].Deny) && (pRights[FileSystemRights.ExecuteFile.ToString()].Allow)); }
        }

        public bool CanFullControl
        {
            get { return ((!pRights[FileSystemRights.FullControl.ToString()].Deny) && (pRights[FileSystemRights.FullControl.ToString()].Allow)); }
        }

        public bool CanListDirectory
        {
            get { return ((!pRights[FileSystemRights.ReadData.ToString()].Deny) && (pRights[FileSystemRights.ReadData.ToString()].Allow)); }
        }

        public bool CanModify
        {
            get { return ((!pRights[FileSystemRights.Modify.ToString()].Deny) && (pRights[FileSystemRights.Modify.ToString()].Allow)); }
        }

        public bool CanRead
        {
            get { return ((!pRights[FileSystemRights.Read.ToString()].Deny) && (pRights[FileSystemRights.Read.ToString()].Allow)); }
        }

        public bool CanReadAndExecute
        {
            get { return ((!pRights[FileSystemRights.ReadAndExecute.ToString()].Deny) && (pRights[FileSystemRights.ReadAndExecute.ToString()].Allow)); }
        }

        public bool CanReadAttributes
        {
            get { return ((!pRights[FileSystemRights.ReadAttributes.ToString()].Deny) && (pRights[FileSystemRights.ReadAttributes.ToString()].Allow)); }
        }

        public bool CanReadData
        {
            get { return ((!pRights[FileSystemRights.ReadData.ToString()].Deny) && (pRights[FileSystemRights.ReadData.ToString()].Allow)); }
        }

        public bool CanReadExtendedAttributes
        {
            get { return ((!pRights[FileSystemRights.ReadExtendedAttributes.ToString()].Deny) && (pRights[FileSystemRights.ReadExtendedAttributes.ToString()].Allow)); }
        }

        public bool CanReadPermissions
        {
            get { return ((!pRights[FileSystemRights.ReadPermissions.ToString()].Deny) && (pRights[FileSystemRights.ReadPermissions.ToString()].Allow)); }
        }

        public bool CanSynchronize
        {
            get { return ((!pRights[FileSystemRights.Synchronize.ToString()].Deny) && (pRights[FileSystemRights.Synchronize.ToString()].Allow)); }
        }

        public bool CanTakeOwnership
        {
            get { return ((!pRights[FileSystemRights.TakeOwnership.ToString()].Deny) && (pRights[FileSystemRights.TakeOwnership.ToString()].Allow)); }
        }

        public bool CanTraverse
        {
            get { return ((!pRights[FileSystemRights.ExecuteFile.ToString()].Deny) && (pRights[FileSystemRights.ExecuteFile.ToString()].Allow)); }
        }

        public bool CanWrite
        {
            get { return ((!pRights[FileSystemRights.Write.ToString()].Deny) && (pRights[FileSystemRights.Write.ToString()].Allow)); }
        }

        public bool CanWriteAttributes
        {
            get { return ((!pRights[FileSystemRights.WriteAttributes.ToString()].Deny) && (pRights[FileSystemRights.WriteAttributes.ToString()].Allow)); }
        }

        public bool CanWriteData
        {
            get { return ((!pRights[FileSystemRights.WriteData.ToString()].Deny) && (pRights[FileSystemRights.WriteData.ToString()].Allow)); }
        }

        public bool CanWriteExtendedAttributes
        {
            get { return ((!pRights[FileSystemRights.WriteExtendedAttributes.ToString()].Deny) && (pRights[FileSystemRights.WriteExtendedAttributes.ToString()].Allow)); }
        }

        public string Path
        {
            get { return pFileInfo.FullName; }
            // ResetRights must come first because InitializeRights only turns flags on and would
            // otherwise keep those of the old path. Unlike the constructor, this setter checks no
            // existence.
            set
            {
                pFileInfo = new FileInfo(value);
                ResetRights();
                InitializeRights();
            }
        }

        /// <summary>
        /// Requires every bit of the named right to be in the rule, not just some. A rule granting
        /// ReadAndExecute contains Read, because ReadAndExecute is Read plus ExecuteFile, but a
        /// rule granting only ReadData does not contain Read.
        /// </summary>
        private bool Contains(string right, FileSystemAccessRule rule)
        {
            FileSystemRights readRight = (FileSystemRights)Enum.Parse(typeof(FileSystemRights), right);
            return ((readRight & rule.FileSystemRights) == readRight);
        }

        public string GetAllowedRights()
        {
            return GetRights(true);
        }

        public string GetDeniedRights()
        {
            return GetRights(false);
        }

        /// <summary>
        /// Joins the names of the Can properties whose value equals rightState, prefix cut off and
        /// separated by "; ", e.g. "Read; ReadData". The trailing separator is dropped, and an
        /// empty string comes back when nothing matched. For false this lists rights not held,
        /// whether denied or never allowed.
        /// </summary>
        private string GetRights(bool rightState)
        {
            StringBuilder rights = new StringBuilder();

            foreach (System.Reflection.PropertyInfo pi in GetType().GetProperties())
            {
                if ((pi.Name.StartsWith("Can")) && (pi.CanRead))
                {
                    // A bool value stringifies as "True" or "False", which TryParse reads back;
                    // Path is excluded by the "Can" prefix test.
                    string value = pi.GetValue(this, null).ToString();

                    bool state;
                    if ((bool.TryParse(value, out state)) && (state == rightState))
                        rights.Append(pi.Name.Substring(3) + "; ");
                }
            }

            if (rights.Length > 2)
                rights.Remove(rights.Length - 2, 2);
            return rights.ToString();
        }

        private void InitializeRights()
        {
            // Without a user SID the table stays as it is, all false after construction or reset.
            if (pUser.User == null)
                return;

            if (string.IsNullOrEmpty(Path))
            {
                ResetRights();
                return;
            }

            // Takes explicit and inherited rules, with identities as SIDs so they compare directly
            // with the user's SID and group SIDs.
            AuthorizationRuleCollection ruleCollection = pFileInfo.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));

            for (int i = 0; i <= ruleCollection.Count - 1; i++)
            {
                FileSystemAccessRule rule = (FileSystemAccessRule)ruleCollection[i];

                // First pass covers rules naming the user directly. Flags only go from false to
                // true, so the order of rules does not matter.
                if (pUser.User.Equals(rule.IdentityReference))
                {
                    foreach (string right in Enum.GetNames(typeof(FileSystemRights)))
                    {
                        if (Contains(right, rule))
                        {
                            if (AccessControlType.Deny == rule.AccessControlType)
                                pRights[right].Deny = true;
                            else
                                pRights[right].Allow = true;
                        }
                    }
                }
            }

            // Second pass applies the same test for each group SID, so a deny on any group marks
            // the right denied even when the user is allowed directly.
            IdentityReferenceCollection sids = pUser.Groups;

            for (int sid = 0; sid <= sids.Count - 1; sid++)
            {
                for (int access = 0; access <= ruleCollection.Count - 1; access++)
                {
                    FileSystemAccessRule rule = (FileSystemAccessRule)ruleCollection[access];

                    if (sids[sid].Equals(rule.IdentityReference))
                    {
                        foreach (string right in Enum.GetNames(typeof(FileSystemRights)))
                        {
                            if (Contains(right, rule))
                            {
                                if (AccessControlType.Deny == rule.AccessControlType)
                                    pRights[right].Deny = true;
                                else
                                    pRights[right].Allow = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AccessRight is a class, so clearing the value changes the object stored in the
        /// dictionary. No entries are added or removed, which keeps the foreach valid.
        /// </summary>
        private void ResetRights()
        {
            foreach (KeyValuePair<string, AccessRight> Rights in pRights)
            {
                AccessRight right = Rights.Value;
                right.Allow = false;
                right.Deny = false;
            }
        }

        /// <summary>
        /// InitializeRights sets Allow and Deny independently, and both may be true for one right.
        /// </summary>
        class AccessRight
        {
            private bool pAllow;
            private bool pDeny;

            public bool Deny
            {
                get { return pDeny; }
                set { pDeny = value; }
            }

            public bool Allow
            {
                get { return pAllow; }
                set { pAllow = value; }
            }
        }
    }
}
