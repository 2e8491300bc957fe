/*
 * Holds one conversion setting in plain fields, all filled by the constructor: a location, a mode
 * and sub-mode, a type name with a level, and an enabled flag.
 */
using System;

namespace Com.LorriVik
{
    //------------------------------------------------------------------------------------------------------------------------
    internal class FullConversionOption
    {
        internal string Location = "";
        internal int Mode = 0;
        internal int SubMode = 0;
        internal bool Enabled = false;
        internal bool IsObjectType     = false;
        internal string TypeName    = "";
        internal int Level = 0;
        //----------------------------------------------------------------------------------------------------------------
        internal FullConversionOption(string location, int mode, int subMode, string typeName, int level, bool enabled)
        {
            Location = location;
            Mode = mode;
            SubMode = subMode;
            TypeName = typeName;
            // IsObjectType is derived from TypeName, so it must be set after TypeName is assigned;
            // it is true only when TypeInference maps the name to PrimitiveType.Object.
            IsObjectType = TypeInference.GetDataType(TypeName) == PrimitiveType.Object;
            Level = level;
            Enabled = enabled;
        }
    }
}
