/*
 * Holds one organization node, linked to its parent through ParentID.
 */
using System;

namespace PELVAVIO.Common.UserSystem{
    [Serializable]
    public struct structOrganize
    {
        public int OrganizeID;
        public string OrganizeName;
        public int ParentID;
    }		
}
