/*
 * Answers two questions for one kind of database object: whether an object of that kind with a
 * given name exists for "cs2002", and what version is on record for it. The constructor keeps only
 * the lookup group whose key equals plType.ToString(). It also loads the existing names once, so
 * later calls use that snapshot instead of querying again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanviNix
{
    public class PLVersionManagement
    {
        private PLType _plType;
        private Dictionary<string, int> _versionDict;
        private List<string> _names;

        /// <summary>
        /// A kind with no recorded versions yields an empty group and so an empty dictionary. Two
        /// entries with the same Name make ToDictionary throw.
        /// </summary>
        public PLVersionManagement(ILookup<string, PLVersion> plvLookup, PLType plType)
        {
            _plType = plType;
            var plversions = plvLookup[plType.ToString()];
            _versionDict = plversions.ToDictionary(x => x.Name, x => x.Version);
            SetNames();
        }

        private void SetNames()
        {
            MySqlRepository mySql = new MySqlRepository();

            switch (_plType)
            {
                case PLType.Function:
                    _names = mySql.GetFunctionNames("cs2002");
                    break;
                case PLType.Procedure:
                    _names = mySql.GetProcedureNames("cs2002");
                    break;
                case PLType.Trigger:
                    _names = mySql.GetTriggerNames("cs2002");
                    break;
                // Only Function, Procedure and Trigger load names. With any other type _names
                // stays null, so ExistName needs one of those three.
                default:
                    break;
            }
        }

        public bool ExistName(string name)
        {
            // Both sides are lower-cased, so "USF_BSH_CONV" matches "usf_bsh_conv".
            // FindPlVersion's dictionary lookup uses the default case-sensitive comparison
            // instead.
            return _names.Exists(x => x.ToLower() == name.ToLower());
        }

        public PLVersion FindPlVersion(string name)
        {
            // A name with no recorded version comes back as Version 0, since TryGetValue leaves
            // version at its default when the key is missing.
            int version = 0;
            _versionDict.TryGetValue(name, out version);


            return new PLVersion
            {
                Key = _plType.ToString(),
                Name = name,
                Version = version
            };
        }
    }
}
