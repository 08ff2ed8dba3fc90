using DataDb.Api;

namespace ePOS.Api
    {
    internal partial class ApiPosServer : IAPIv1
        {
        // Definition of one Store Settings entry. Enum option item1 = stored integer value, item2 = label.
        private class SettingDef
            {
            public string Group, Name, Label;
            public string Type;                       // bool | int | decimal | string | textarea | enum | fk | time
            public string FkTarget;                   // fk: target entity resource name
            public bool BoolDefault;
            /// <summary>
            /// Nullable so an int setting can have no default at all, unlike BoolDefault, which is
            /// false unless set.
            /// </summary>
            public int? IntDefault;
            /// <summary>
            /// Null unless passed; the constructor never fills it in for enum settings.
            /// </summary>
            public (int code, string label)[] EnumOptions;
            public SettAccess Access;

            /// <summary>
            /// Only group, name, label and type are required; the rest default so each entry sets
            /// just what its type uses, and access falls back to Manager when not given.
            /// </summary>
            public SettingDef(string group, string name, string label, string type,
                              string fkTarget = null, bool boolDefault = false, int? intDefault = null,
                              (int, string)[] enumOptions = null, SettAccess access = SettAccess.Manager)
                {
                Group = group; Name = name; Label = label; Type = type; FkTarget = fkTarget;
                BoolDefault = boolDefault; IntDefault = intDefault; EnumOptions = enumOptions; Access = access;
                }
            }
        }
}
